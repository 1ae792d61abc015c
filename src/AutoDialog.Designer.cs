using System.Windows.Forms;

namespace mm
{
    class AutoDialog : Form
    {
        #region Constructors & Destructor

        public AutoDialog()
        {
        }

        #endregion
    }

}
