/*
 * Declares a void delegate type whose handlers receive the sender and an isCreate boolean.
 */
namespace com.lorvatra.aft.ui
{
    public delegate void CreateNewEventHandler(object sender, bool isCreate);
}
