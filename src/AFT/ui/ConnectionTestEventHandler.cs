/*
 * Declares a void delegate type whose handlers receive the sender and an isChecked boolean.
 */
using com.lorvatra.common.files;

namespace com.lorvatra.aft.ui
{
    public delegate void ConnectionTestEventHandler(object sender, bool isChecked);
}
