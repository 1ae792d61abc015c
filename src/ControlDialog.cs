/*
 * Internal Windows Forms dialog whose empty constructor keeps every Form default.
 */
using System.Windows.Forms;
using VectorDraw.Geometry;

namespace mm
{
    /*
    For control
     */
    internal class ControlDialog : Form
    {
        public ControlDialog()
        {
        }
    }
}
