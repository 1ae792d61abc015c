/*
 * Adds a delegate type for menu commands to the form class.
 */
using System.Windows.Forms;

namespace mm
{
    internal partial class MasterForm : Form
    {
        /// <summary>
        /// Takes only the sender, with no event-args parameter.
        /// </summary>
        private delegate void MenuCommandDelegate(object sender);
    }
}
