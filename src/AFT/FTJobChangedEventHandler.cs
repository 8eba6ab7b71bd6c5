/*
 * Declares a void delegate type whose handlers receive the sender and an FTJobChangedEventArgs.
 */
namespace com.lorvatra.aft
{
    public delegate void FTJobChangedEventHandler(object sender, FTJobChangedEventArgs e);
}
