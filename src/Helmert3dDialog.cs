/*
 * Internal Form subclass whose empty constructor leaves all Form defaults unchanged.
 */
using System.Windows.Forms;
using VectorDraw.Geometry;

namespace mm
{
    /*
    For helmert 3d
     */
    internal class Helmert3dDialog : Form
    {
        public Helmert3dDialog()
        {
        }
    }
}
