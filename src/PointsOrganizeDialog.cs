/*
 * Internal Form subclass with only an empty constructor and inherited behavior.
 */
using System.Windows.Forms;
using VectorDraw.Geometry;

namespace mm
{
    /*
    For rearrange
     */
    internal class PointsOrganizeDialog : Form
    {
        public PointsOrganizeDialog()
        {
        }
    }
}
