/*
 * Internal Windows Forms dialog; its constructor adds no controls or handlers.
 */
using System.Windows.Forms;
using VectorDraw.Geometry;

namespace mm
{
    /*
    For select coordinate system
     */
    internal class CoordinateDialog : Form
    {
        public CoordinateDialog()
        {
        }
    }
}
