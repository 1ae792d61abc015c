/*
 * Internal Form subclass; construction adds no controls, events or state.
 */
using System.Windows.Forms;
using VectorDraw.Geometry;

namespace mm
{
    /*
    For add
     */
    internal class PointsEureffinDialog : Form
    {
        public PointsEureffinDialog()
        {
        }
    }
}
