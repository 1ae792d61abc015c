/*
 * Internal Windows Forms dialog whose empty constructor keeps all Form defaults.
 */
using System.Windows.Forms;
using VectorDraw.Geometry;

namespace mm
{
    /*
    For disk import / export
     */
    internal class PointsImportExportDialog : Form
    {
        public PointsImportExportDialog()
        {
        }
    }
}
