namespace MeltaRel
{
    partial class DNARibbonCommon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabDNA = this.Factory.CreateRibbonTab();
            this.groupBaseFunctions = this.Factory.CreateRibbonGroup();
            this.SaveButton = this.Factory.CreateRibbonButton();
            this.dnaDocumentUrlButton = this.Factory.CreateRibbonButton();
            this.groupLogedIn = this.Factory.CreateRibbonGroup();
            this.labelDNAName = this.Factory.CreateRibbonLabel();
            this.labelUserName = this.Factory.CreateRibbonLabel();
            this.LoginButton = this.Factory.CreateRibbonButton();
            this.LogoutButton = this.Factory.CreateRibbonButton();
            this.button3 = this.Factory.CreateRibbonButton();
            this.dnaDocumentInformationTabGroup = this.Factory.CreateRibbonGroup();
            this.labelDnaDocumentName = this.Factory.CreateRibbonLabel();
            this.labelLastSaved = this.Factory.CreateRibbonLabel();
            this.labelDateTime = this.Factory.CreateRibbonLabel();
            this.groupPluginVersion = this.Factory.CreateRibbonGroup();
            this.pluginVersionInformationLabel = this.Factory.CreateRibbonLabel();
            // 
            // tabDNA
            // 
            this.tabDNA.Groups.Add(this.groupBaseFunctions);
            this.tabDNA.Groups.Add(this.groupLogedIn);
            this.tabDNA.Groups.Add(this.dnaDocumentInformationTabGroup);
            this.tabDNA.Groups.Add(this.groupPluginVersion);
            this.tabDNA.Label = "DNA";
            this.tabDNA.Name = "tabDNA";
            // 
            // groupBaseFunctions
            // 
            this.groupBaseFunctions.Items.Add(this.SaveButton);
            this.groupBaseFunctions.Items.Add(this.dnaDocumentUrlButton);
            this.groupBaseFunctions.Label = "Document";
            this.groupBaseFunctions.Name = "groupBaseFunctions";
            // 
            // SaveButton
            // 
            this.SaveButton.Label = "Save";
            this.SaveButton.Name = "SaveButton";
            // 
            // dnaDocumentUrlButton
            // 
            this.dnaDocumentUrlButton.Label = "Open in DNA";
            this.dnaDocumentUrlButton.Name = "dnaDocumentUrlButton";
            this.dnaDocumentUrlButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.dnaDocumentUrlButton_Click);
            // 
            // groupLogedIn
            // 
            this.groupLogedIn.Items.Add(this.labelDNAName);
            this.groupLogedIn.Items.Add(this.labelUserName);
            this.groupLogedIn.Items.Add(this.LoginButton);
            this.groupLogedIn.Items.Add(this.LogoutButton);
            this.groupLogedIn.Items.Add(this.button3);
            this.groupLogedIn.Label = "DNA server";
            this.groupLogedIn.Name = "groupLogedIn";
            // 
            // labelDNAName
            // 
            this.labelDNAName.Label = "-";
            this.labelDNAName.Name = "labelDNAName";
            // 
            // labelUserName
            // 
            this.labelUserName.Label = "-";
            this.labelUserName.Name = "labelUserName";
            // 
            // LoginButton
            // 
            this.LoginButton.Label = "Login";
            this.LoginButton.Name = "LoginButton";
            this.LoginButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.LoginButton_Click);
            // 
            // LogoutButton
            // 
            this.LogoutButton.Label = "Logout";
            this.LogoutButton.Name = "LogoutButton";
            this.LogoutButton.Visible = false;
            this.LogoutButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.LogoutButton_Click);
            // 
            // button3
            // 
            this.button3.Label = "Login window";
            this.button3.Name = "button3";
            this.button3.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.button3_Click);
            // 
            // dnaDocumentInformationTabGroup
            // 
            this.dnaDocumentInformationTabGroup.Items.Add(this.labelDnaDocumentName);
            this.dnaDocumentInformationTabGroup.Items.Add(this.labelLastSaved);
            this.dnaDocumentInformationTabGroup.Items.Add(this.labelDateTime);
            this.dnaDocumentInformationTabGroup.Label = "DNA document";
            this.dnaDocumentInformationTabGroup.Name = "dnaDocumentInformationTabGroup";
            // 
            // labelDnaDocumentName
            // 
            this.labelDnaDocumentName.Label = "-";
            this.labelDnaDocumentName.Name = "labelDnaDocumentName";
            // 
            // labelLastSaved
            // 
            this.labelLastSaved.Label = "-";
            this.labelLastSaved.Name = "labelLastSaved";
            // 
            // labelDateTime
            // 
            this.labelDateTime.Label = "-";
            this.labelDateTime.Name = "labelDateTime";
            // 
            // groupPluginVersion
            // 
            this.groupPluginVersion.Items.Add(this.pluginVersionInformationLabel);
            this.groupPluginVersion.Label = "Version";
            this.groupPluginVersion.Name = "groupPluginVersion";
            // 
            // pluginVersionInformationLabel
            // 
            this.pluginVersionInformationLabel.Label = "-";
            this.pluginVersionInformationLabel.Name = "pluginVersionInformationLabel";
            // 
            // DNARibbonCommon
            // 
            this.Name = "DNARibbonCommon";
            this.Tabs.Add(this.tabDNA);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.Ribbon_Load);

        }

        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonTab tabDNA;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup groupBaseFunctions;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton SaveButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton dnaDocumentUrlButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup groupLogedIn;
        internal Microsoft.Office.Tools.Ribbon.RibbonLabel labelDNAName;
        internal Microsoft.Office.Tools.Ribbon.RibbonLabel labelUserName;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton LoginButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton LogoutButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton button3;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup dnaDocumentInformationTabGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonLabel labelDnaDocumentName;
        internal Microsoft.Office.Tools.Ribbon.RibbonLabel labelLastSaved;
        internal Microsoft.Office.Tools.Ribbon.RibbonLabel labelDateTime;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup groupPluginVersion;
        internal Microsoft.Office.Tools.Ribbon.RibbonLabel pluginVersionInformationLabel;
    }
}
