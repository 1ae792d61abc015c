/*
 * Declares an empty Windows Forms dialog whose constructor does no setup.
 */
namespace mm;
using System.Windows.Forms;

internal class PointCloudColoringDialog : Form
{
    public PointCloudColoringDialog()
    {
    }
}
