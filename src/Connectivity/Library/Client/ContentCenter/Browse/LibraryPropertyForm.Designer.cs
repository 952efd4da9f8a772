namespace Connectivity.Library.Client.ContentCenter.Browse
{
    partial class LibraryPropertyForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LibraryPropertyForm));
            this.lbServerName = new System.Windows.Forms.Label();
            this.lbFileName = new System.Windows.Forms.Label();
            this.lbPermissionValue = new System.Windows.Forms.Label();
            this.lbVersion = new System.Windows.Forms.Label();
            this.lbCreateDate = new System.Windows.Forms.Label();
            this.lbReadOnly = new System.Windows.Forms.Label();
            this.txtDisplayNameValue = new System.Windows.Forms.TextBox();
            this.lbVersionValue = new System.Windows.Forms.Label();
            this.lbCreateDateValue = new System.Windows.Forms.Label();
            this.lbFileNameValue = new System.Windows.Forms.Label();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnHelp = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbServerName
            // 
            resources.ApplyResources(this.lbServerName, "lbServerName");
            this.lbServerName.Name = "lbServerName";
            // 
            // lbFileName
            // 
            resources.ApplyResources(this.lbFileName, "lbFileName");
            this.lbFileName.Name = "lbFileName";
            // 
            // lbPermissionValue
            // 
            resources.ApplyResources(this.lbPermissionValue, "lbPermissionValue");
            this.lbPermissionValue.Name = "lbPermissionValue";
            // 
            // lbVersion
            // 
            resources.ApplyResources(this.lbVersion, "lbVersion");
            this.lbVersion.Name = "lbVersion";
            // 
            // lbCreateDate
            // 
            resources.ApplyResources(this.lbCreateDate, "lbCreateDate");
            this.lbCreateDate.Name = "lbCreateDate";
            // 
            // lbReadOnly
            // 
            resources.ApplyResources(this.lbReadOnly, "lbReadOnly");
            this.lbReadOnly.Name = "lbReadOnly";
            // 
            // txtDisplayNameValue
            // 
            resources.ApplyResources(this.txtDisplayNameValue, "txtDisplayNameValue");
            this.txtDisplayNameValue.Name = "txtDisplayNameValue";
            // 
            // lbVersionValue
            // 
            resources.ApplyResources(this.lbVersionValue, "lbVersionValue");
            this.lbVersionValue.Name = "lbVersionValue";
            // 
            // lbCreateDateValue
            // 
            resources.ApplyResources(this.lbCreateDateValue, "lbCreateDateValue");
            this.lbCreateDateValue.Name = "lbCreateDateValue";
            // 
            // lbFileNameValue
            // 
            resources.ApplyResources(this.lbFileNameValue, "lbFileNameValue");
            this.lbFileNameValue.Name = "lbFileNameValue";
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // m_btnHelp
            // 
            resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // LibraryPropertyForm
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.lbPermissionValue);
            this.Controls.Add(this.lbFileName);
            this.Controls.Add(this.lbCreateDateValue);
            this.Controls.Add(this.lbCreateDate);
            this.Controls.Add(this.lbVersion);
            this.Controls.Add(this.lbReadOnly);
            this.Controls.Add(this.lbServerName);
            this.Controls.Add(this.lbVersionValue);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.lbFileNameValue);
            this.Controls.Add(this.txtDisplayNameValue);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LibraryPropertyForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.LibraryPropertyForm_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.LibraryPropertyForm_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Label lbServerName;
        public System.Windows.Forms.Label lbFileName;
        public System.Windows.Forms.Label lbCreateDate;
        public System.Windows.Forms.Label lbCreateDateValue;
        public System.Windows.Forms.Label lbVersion;
        public System.Windows.Forms.Label lbPermissionValue;
        public System.Windows.Forms.Label lbVersionValue;
        public System.Windows.Forms.Label lbReadOnly;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnHelp;
        private System.Windows.Forms.TextBox txtDisplayNameValue;
        private System.Windows.Forms.Button m_btnCancel;
        public System.Windows.Forms.Label lbFileNameValue;
    }
}
