/*
 * Internal Windows Forms dialog with no members beyond an empty constructor.
 */
using System.Windows.Forms;

namespace mm
{
    /*
    For measure / leveled
     */
    internal class LevelingDialog : Form
    {
        public LevelingDialog()
        {
        }
    }
}
