/*
 * Declares a void delegate type whose handlers receive only the sender object.
 */
namespace com.lorvatra.aft.ui
{
    public delegate void ArchiveFormEventHandler(object sender);
}
