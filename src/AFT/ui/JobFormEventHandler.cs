/*
 * Declares a void delegate type whose handlers take the sender as their only argument.
 */
using System.Windows.Forms;
using com.lorvatra.common.files;

namespace com.lorvatra.aft.ui
{
    public delegate void JobFormEventHandler(object sender);
}
