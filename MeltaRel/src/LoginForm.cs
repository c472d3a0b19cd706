using System;
using System.Windows.Forms;
using DNAAPI;

namespace MeltaRel
{
    /// <summary>
    /// Asks for the DNA user name and password. A successful login closes the form; otherwise the
    /// server's error message is shown and the form stays open.
    /// </summary>
    public partial class LoginForm : Form
    {
        private DNARibbonCommon ribbon;

        public LoginForm(DNARibbonCommon _ribbon)
        {
            ribbon = _ribbon;
            InitializeComponent();
        }

        private void buttonLogin_Click(object sender, EventArgs e)
        {
            string errorMsg = WebService.LoginDNA(ribbon, textBoxUsername.Text, textBoxPassword.Text);
            if (errorMsg == null)
            {
                Close();
            }
            else
            {
                labelError.Text = errorMsg;
            }
        }
    }
}
