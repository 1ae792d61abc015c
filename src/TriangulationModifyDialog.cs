using System.Windows.Forms;

namespace mm
{
    /*
    For print area modify
     */
    internal class TriangulationModifyDialog : Form
    {
        /// <summary>
        /// Empty form shell for modifying a print area.
        /// </summary>
        public TriangulationModifyDialog()
        {
        }
    }
}
