/*
 * Declares a void delegate type carrying only the sender, with no event data.
 */
namespace com.lorvatra.aft.ui
{
    public delegate void DuplicatesFormEventHandler(object sender);
}
