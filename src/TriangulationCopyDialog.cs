/*
 * Internal Form subclass whose empty constructor leaves every inherited Form setting as is.
 */
using System.Windows.Forms;
using VectorDraw.Geometry;

namespace mm
{
    /*
    For print area copy
     */
    internal class TriangulationCopyDialog : Form
    {
        public TriangulationCopyDialog()
        {
        }
    }
}
