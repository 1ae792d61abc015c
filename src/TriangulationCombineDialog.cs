/*
 * Internal Windows Forms dialog; its constructor sets no properties and adds no controls.
 */
using System.Windows.Forms;
using VectorDraw.Geometry;

namespace mm
{
    /*
    For print area union
     */
    internal class TriangulationCombineDialog : Form
    {
        public TriangulationCombineDialog()
        {
        }
    }
}
