/*
 * Declares a Windows Forms window that adds no controls or behavior to Form.
 */
using System.Windows.Forms;

namespace mm
{
    internal class IM4ExportDialog : Form
    {
        /// <summary>
        /// The constructor sets nothing, so the window keeps Form's default settings.
        /// </summary>
        public IM4ExportDialog()
        {
        }
    }
}
