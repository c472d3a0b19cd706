/*
 * Handles the ribbon's events: on load it fills the version label and save-button text, and its
 * buttons route to login, logout and opening the document's web page. Login is offered through the
 * dialog only when DocInfo marks the open document as a DNA one. Logout and login both hand this
 * ribbon to the called code.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using log4net.Config;
using log4net.Core;
using System.Threading;
using SharedLibrary.Resources;
using DNAAPI;

namespace MeltaRel
{
    public partial class DNARibbonCommon : RibbonBase
    {
        public DNARibbonCommon(RibbonFactory factory)
            : base(factory)
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit dispose; a finalizer-driven
            // call skips it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Ribbon_Load(object sender, RibbonUIEventArgs e)
        {
            // Version.ToString() gives all four parts, such as 1.2.0.0.
            pluginVersionInformationLabel.Label = this.GetType().Assembly.GetName().Version.ToString();
            SaveButton.Label = Resource.ribbonSaveButton;
        }

        private void LoginButton_Click(object sender, RibbonControlEventArgs e)
        {
            // Any other document gets a message and no dialog.
            if (!DocInfo.isDNADoc)
            {
                MessageBox.Show(Resource.notDNALoginMessage);
                return;
            }
            WSFunctions.OpenLoginDialog(this);
        }

        private void button3_Click(object sender, RibbonControlEventArgs e)
        {
           // Each click builds a new modeless form, so several can be open at once.
           LoginForm lf = new LoginForm(this);
           lf.Show();
        }

        private void LogoutButton_Click(object sender, RibbonControlEventArgs e)
        {
            WebService.LogoutDNA(this);
            // The ribbon's UI thread stays blocked for one second after logout returns.
            Thread.Sleep(1000);
        }

        private void dnaDocumentUrlButton_Click(object sender, RibbonControlEventArgs e)
        {
            // Process.Start hands the URL to the shell, so the page opens in the default browser;
            // only a web address is handed on, never a local program or file.
            Uri docUrl;
            if (Uri.TryCreate(DocInfo.dnaDocUrl, UriKind.Absolute, out docUrl)
                && (docUrl.Scheme == Uri.UriSchemeHttp || docUrl.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(docUrl.AbsoluteUri);
            }
        }
    }
}
