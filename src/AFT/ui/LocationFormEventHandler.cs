/*
 * Declares a sender-only void delegate, the same signature as the archive, duplicates and job
 * delegates.
 */
namespace com.lorvatra.aft.ui
{
    public delegate void LocationFormEventHandler(object sender);
}
