using System.Windows.Forms;
using VectorDraw.Geometry;

namespace mm
{
    /*
    For print area add
     */
    internal class TriangulateDialog : Form
    {
        /// <summary>
        /// Empty form shell for adding a print area.
        /// </summary>
        public TriangulateDialog()
        {
        }
    }
}
