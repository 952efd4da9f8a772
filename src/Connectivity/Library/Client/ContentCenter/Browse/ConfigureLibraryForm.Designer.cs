namespace Connectivity.Library.Client.ContentCenter.Browse
{
    partial class ConfigureLibraryForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.ListView listLibraries;
        private System.Windows.Forms.ColumnHeader colhdrLibrary;
        private System.Windows.Forms.ColumnHeader colhdrAccess;
        private System.Windows.Forms.ToolStrip m_toolBar;
        private System.Windows.Forms.ToolStripButton m_tbbUpdateTool;
        private System.Windows.Forms.ToolStripButton m_tbbAddLibs;
        private System.Windows.Forms.ToolStripButton m_tbbDelLibs;
        private System.Windows.Forms.ToolStripButton m_tbbTransferLibs;
        private System.Windows.Forms.ToolStripButton m_tbbLibProp;
        private System.Windows.Forms.ColumnHeader colhdrCheckBox;
        private System.Windows.Forms.ColumnHeader colhdrIncludedPrj;
        private System.Windows.Forms.Label lbServerName;
        private System.Windows.Forms.Label lbAccessValue;
        private System.Windows.Forms.Label lbAccess;
        private System.Windows.Forms.ContextMenuStrip ContextMenu1;
        private System.Windows.Forms.ToolStripMenuItem mnuProperties;
        private System.Windows.Forms.Button m_btnHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteLibrary;
        private System.Windows.Forms.LinkLabel lbServerNameValue;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureLibraryForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_toolBar = new System.Windows.Forms.ToolStrip();
            this.listLibraries = new System.Windows.Forms.ListView();
            this.colhdrCheckBox = new System.Windows.Forms.ColumnHeader();
            this.colhdrLibrary = new System.Windows.Forms.ColumnHeader();
            this.colhdrAccess = new System.Windows.Forms.ColumnHeader();
            this.colhdrIncludedPrj = new System.Windows.Forms.ColumnHeader();
            this.ContextMenu1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuDeleteLibrary = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.lbServerName = new System.Windows.Forms.Label();
            this.lbAccessValue = new System.Windows.Forms.Label();
            this.lbAccess = new System.Windows.Forms.Label();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnHelp = new System.Windows.Forms.Button();
            this.lbServerNameValue = new System.Windows.Forms.LinkLabel();
            this.groupBox1.SuspendLayout();
            this.ContextMenu1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.m_toolBar);
            this.groupBox1.Controls.Add(this.listLibraries);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // m_toolBar
            // 
            resources.ApplyResources(this.m_toolBar, "m_toolBar");
            this.m_toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolBar.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.m_toolBar.Name = "m_toolBar";
            this.m_toolBar.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.m_toolBar_ItemClick);
            // 
            // listLibraries
            // 
            this.listLibraries.AllowDrop = true;
            resources.ApplyResources(this.listLibraries, "listLibraries");
            this.listLibraries.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colhdrCheckBox,
            this.colhdrLibrary,
            this.colhdrAccess,
            this.colhdrIncludedPrj});
            this.listLibraries.FullRowSelect = true;
            this.listLibraries.GridLines = true;
            this.listLibraries.Name = "listLibraries";
            this.listLibraries.TabStop = false;
            this.listLibraries.UseCompatibleStateImageBehavior = false;
            this.listLibraries.View = System.Windows.Forms.View.Details;
            this.listLibraries.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listLibraries_ColumnClick);
            this.listLibraries.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listLibraries_ItemCheck);
            this.listLibraries.SelectedIndexChanged += new System.EventHandler(this.listLibraries_SelectedIndexChanged);
            this.listLibraries.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listLibraries_MouseClick);
            this.listLibraries.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listLibraries_MouseUp);
            // 
            // colhdrCheckBox
            // 
            resources.ApplyResources(this.colhdrCheckBox, "colhdrCheckBox");
            // 
            // colhdrLibrary
            // 
            resources.ApplyResources(this.colhdrLibrary, "colhdrLibrary");
            // 
            // colhdrAccess
            // 
            resources.ApplyResources(this.colhdrAccess, "colhdrAccess");
            // 
            // colhdrIncludedPrj
            // 
            resources.ApplyResources(this.colhdrIncludedPrj, "colhdrIncludedPrj");
            // 
            // ContextMenu1
            // 
            this.ContextMenu1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.ContextMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDeleteLibrary,
            this.mnuProperties});
            this.ContextMenu1.Name = "menuItemImport";
            resources.ApplyResources(this.ContextMenu1, "ContextMenu1");
            // 
            // mnuDeleteLibrary
            // 
            this.mnuDeleteLibrary.Name = "mnuDeleteLibrary";
            resources.ApplyResources(this.mnuDeleteLibrary, "mnuDeleteLibrary");
            this.mnuDeleteLibrary.Click += new System.EventHandler(this.mnuDeleteLibrary_Click);
            // 
            // mnuProperties
            // 
            this.mnuProperties.Name = "mnuProperties";
            resources.ApplyResources(this.mnuProperties, "mnuProperties");
            this.mnuProperties.Click += new System.EventHandler(this.mnuProperties_Click);
            // 
            // lbServerName
            // 
            resources.ApplyResources(this.lbServerName, "lbServerName");
            this.lbServerName.Name = "lbServerName";
            // 
            // lbAccessValue
            // 
            resources.ApplyResources(this.lbAccessValue, "lbAccessValue");
            this.lbAccessValue.Name = "lbAccessValue";
            // 
            // lbAccess
            // 
            resources.ApplyResources(this.lbAccess, "lbAccess");
            this.lbAccess.Name = "lbAccess";
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_btnHelp
            // 
            resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // lbServerNameValue
            // 
            resources.ApplyResources(this.lbServerNameValue, "lbServerNameValue");
            this.lbServerNameValue.Name = "lbServerNameValue";
            this.lbServerNameValue.TabStop = true;
            this.lbServerNameValue.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbServerNameValue_LinkClicked);
            // 
            // ConfigureLibraryForm
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.lbServerNameValue);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.lbServerName);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.lbAccessValue);
            this.Controls.Add(this.lbAccess);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigureLibraryForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfigureLibraryForm_FormClosing);
            this.Load += new System.EventHandler(this.ConfigureLibraryForm_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ConfigureLibraryForm_HelpRequested);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ContextMenu1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
