using System.Windows.Forms;

namespace mm
{
    /*
    For visualize ( color, paint sample )
     */
    internal class TriangulationVisualizeDialog : Form
    {
        /// <summary>
        /// Empty form shell for colouring and sample painting of a triangulation.
        /// </summary>
        public TriangulationVisualizeDialog()
        {
        }
    }
}
