using System;
using System.Windows.Forms;

namespace ForexCopyTrading
{
    /// <summary>
    /// The main window of the full version.
    /// </summary>
    public partial class FrmMain : Form
    {
        public FrmMain()
        {
            InitializeComponent();
        }

        private void btnOrderHistory_Click(object sender, EventArgs e)
        {
            new FormOrderHistory().Show();
        }
    }
}
