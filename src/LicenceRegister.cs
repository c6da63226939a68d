using System;
using System.Windows.Forms;

namespace ForexCopyTrading
{
    /// <summary>
    /// The registration window that Program opens in demo mode.
    /// </summary>
    public partial class LicenceRegister : Form
    {
        public LicenceRegister()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sends the email and code to the licence server. An accepted registration writes reg.dat
        /// with the code encrypted under the key that Program checks at start.
        /// </summary>
        private void btnRegister_Click(object sender, EventArgs e)
        {
            string email = txtEmail.Text.Trim();
            string code = txtCode.Text.Trim();
            if (email == "" || code == "")
            {
                MessageBox.Show("Please enter your email and registration code");
                return;
            }
            int ret = RegData.IsValidRegData(email, code);
            if (ret.Equals(1))
            {
                RegData regData = new RegData { RegEmail = email, RegCode = code };
                regData.RegEncryptVal = RegData.Encrypt(code, "REG_KEY_PLACEHOLDER" + Environment.MachineName);
                regData.Save(Program.RegDataFileName);
                MessageBox.Show("Registration successful, please restart the software");
            }
            else if (ret.Equals(2))
            {
                MessageBox.Show("Your Software Expired, please renew with Software");
            }
            else
            {
                MessageBox.Show("Registration refused: the email or code is not valid");
            }
        }
    }
}
