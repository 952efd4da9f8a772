/*
 * A dialog that creates a new library on the server from a display name and a file name. Typing a
 * display name fills the file name, with invalid path characters replaced by underscores, until
 * the user edits the file name to something else. On OK the name is checked and the library is
 * created with a new GUID. Its display name is then set, and a configured LibInfo is added to the
 * dictionary the caller passed in. Button clicks are reported to an owning ConfigureLibraryForm.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.Text.RegularExpressions;
using System.IO;

using CCServerProxies.Security;
using CCServerProxies.KnowledgeLibrary;
using CCServerProxies.Content;
using Connectivity.Library.Common.ContentCenter.Objects;
using Connectivity.Library.Common.Windows;
using Connectivity.Library.Common.Resources;

namespace Connectivity.Library.Client.ContentCenter.Browse
{
    /// <summary>
    /// Summary description for CreateLibraryForm.
    /// </summary>
    public class CreateLibraryForm : System.Windows.Forms.Form
    {
        #region GUI Generated Code

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lbDisplayName;
        private System.Windows.Forms.Label lbDatabaseName;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.TextBox txtDisplayName;
        private System.Windows.Forms.Button m_btnHelp;
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The caller's dictionary, keyed by GUID string. btnOK_Click adds the new library to it,
        /// so the caller sees that library after the dialog closes.
        /// </summary>
        private Dictionary<string, LibInfo> m_allLibs;

        // for server id implmentation
        private SecurityContext m_sc = null;

        private ResourceManagerUtil m_res = new ResourceManagerUtil();

        /// <summary>
        /// True while the file name equals the display name with invalid characters replaced,
        /// ignoring case. Only while it is true do display name edits overwrite the file name.
        /// </summary>
        private bool m_bDefaultFileName = true;
        /// <summary>
        /// Matches each of the characters \ / : * ? " &gt; &lt; |, so a display name A/B gives the
        /// file name A_B.
        /// </summary>
        private Regex m_rgx = new Regex(@"[\\/:*?""><|]");

        public CreateLibraryForm(Dictionary<string, LibInfo> allLibs, SecurityContext sc)
        {
            InitializeComponent();

            m_allLibs = allLibs;

            m_sc = sc;
            Initialize();
        }

        private void Initialize()
        {
            FontUtil.SetControlFont(this, InvAppWrapper.CurrentFont);

            this.txtDisplayName.Focus();
            // The help icon is loaded from resources through an ImageList and shown on the help
            // button.
            ImageList btnImageList = new ImageList();
            btnImageList.Images.Add((Icon)m_res.GetObject("command.help"));
            m_btnHelp.Image = btnImageList.Images[0];
        }

        /// <summary>
        /// Create the library
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // trace user clicks on UI controls
            Control ctr = sender as Control;
            // Clicks are reported only when the owner is a ConfigureLibraryForm.
            ConfigureLibraryForm parentForm = this.Owner as ConfigureLibraryForm;
            if (parentForm != null)
                parentForm.FireInvokeEvent(ctr, ctr?.Text);

            // The file name is checked before its extension is stripped. A match shows an error
            // and leaves the dialog open.
            if (m_rgx.IsMatch(this.FileName))
            {
                MessageBox.Show(m_res.GetString("Text.InvalidFileName"), m_res.GetString("Title.CreateLibFailed"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.txtDisplayName.Focus();
                return;
            }

            const string FILE_EXT = ".idcl";
            string fileName = this.FileName;
            string displayName = this.DisplayName;
            // The extension is removed ignoring case, e.g. Bolts.IDCL becomes Bolts. It is added
            // back only for the existence check.
            if (fileName.ToLower().EndsWith(FILE_EXT))
                fileName = fileName.Substring(0, fileName.Length - FILE_EXT.Length);
            // An empty display name falls back to the stripped file name.
            if (string.IsNullOrEmpty(displayName))
                displayName = fileName;

            // The existence check looks for the .idcl file under the folder given by m_sc.Ticket.
            // If the file exists, the already-exists message shows the name as typed.
            if (!File.Exists(Path.Combine(m_sc.Ticket, fileName + FILE_EXT)))
            {
                try
                {
                    Guid guid = Guid.NewGuid();
                    // The library is created under the stripped file name. Its LibraryInfo is then
                    // read back by that name so the display name can be set and saved.
                    KnowledgeLibrary lib = KnowledgeLibraryServiceMethods.AddKnowledgeLibrary(m_sc, fileName, guid, KnowledgeLibraryServiceMethods.CurrentPartitionId);
                    LibraryInfo info = ContentServiceMethods.GetLibraryInfo(m_sc, fileName);
                    info.DisplayName = displayName;
                    ContentServiceMethods.UpdateLibraryInfo(m_sc, fileName, info);

                    // The new entry is not inherited, available and configured, and is keyed by
                    // the same GUID passed to AddKnowledgeLibrary.
                    LibInfo libInfo = new LibInfo(displayName, m_sc.RemoteHost,
                        fileName, guid.ToString(), false, true, true, info.ReadOnly);
                    libInfo.FullPath = lib.FullPath;
                    libInfo.DbSize = lib.DbSize;
                    libInfo.DbVersion = lib.DbVersion;
                    libInfo.CreateDate = lib.CreateDate;

                    m_allLibs.Add(guid.ToString(), libInfo);

                    // The dialog closes with OK only after every server call and the dictionary
                    // add have succeeded.
                    this.DialogResult = DialogResult.OK;
                    Close();
                }
                catch (ApplicationException ex)
                {
                    string strTitle = m_res.GetString("Title.CreateLibFailed");
                    string message;
                    // For an ApplicationException, the inner exception's message is shown when
                    // there is one.
                    if (ex.InnerException != null)
                        message = m_res.GetString("Err.CreateLibFailed") + "\n\n" + ex.InnerException.Message;
                    else
                        message = m_res.GetString("Err.CreateLibFailed") + "\n\n" + ex.Message;
                    MessageBox.Show(message, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.txtDisplayName.Focus();
                }
                catch (UnauthorizedAccessException ex)
                {
                    string strTitle = m_res.GetString("Title.CreateLibFailed");
                    MessageBox.Show(m_res.GetString("Err.CreateLibFailed") + "\n\n" + ex.Message, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.txtDisplayName.Focus();
                }
                catch (IOException ex)
                {
                    string strTitle = m_res.GetString("Title.CreateLibFailed");
                    MessageBox.Show(m_res.GetString("Err.CreateLibFailed") + "\n\n" + ex.Message, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.txtDisplayName.Focus();
                }
                catch
                {
                    // Any other failure shows a general reason instead of the exception text and
                    // does not move the focus.
                    string strTitle = m_res.GetString("Title.CreateLibFailed");
                    MessageBox.Show(m_res.GetString("Err.CreateLibFailed") + "\n\n" + m_res.GetString("Text.GeneralFailReason"), strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                string strTitle = m_res.GetString("Title.CreateLibFailed");
                MessageBox.Show(String.Format(m_res.GetString("Text.LibraryAlreadyExists"), this.FileName), strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.txtDisplayName.Focus();
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // trace user clicks on UI controls
            Control ctr = sender as Control;
            ConfigureLibraryForm parentForm = this.Owner as ConfigureLibraryForm;
            if (parentForm != null)
                parentForm.FireInvokeEvent(ctr, ctr?.Text);

            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Both names are trimmed, so leading or trailing spaces never count toward validation or
        /// the created file name.
        /// </summary>
        public string DisplayName
        {
            get { return txtDisplayName.Text.Trim(); }
        }

        public string FileName
        {
            get { return txtFileName.Text.Trim(); }
        }

        /// <summary>
        /// Provide context sensitived help by frame button clicking
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_btnHelp_Click(object sender, System.EventArgs e)
        {
            RegistryUtils.ShowHelpOfTheTopic("CC_NewLibrary_Dialog.htm");
        }

        private void txtDisplayName_TextChanged(object sender, System.EventArgs e)
        {
            // If the database name is the same as the display name, modify the database to reflect changes to the display name
            if (m_bDefaultFileName)
            {
                // Setting the file name fires txtFileName_TextChanged, which enables OK and
                // recomputes the flag before the next line computes it again.
                this.txtFileName.Text = m_rgx.Replace(this.DisplayName, "_");
            }

            // E.g. display name Bolts and file name bolts compare equal ignoring case, so later
            // display name edits keep updating the file name.
            m_bDefaultFileName = 0 == String.Compare(m_rgx.Replace(this.DisplayName, "_"), this.FileName, true);
        }

        /// <summary>
        /// OK starts disabled, and txtFileName_TextChanged enables it once the trimmed file name is
        /// not empty.
        /// </summary>
        private void CreateLibraryForm_Load(object sender, System.EventArgs e)
        {
            // ok is not available on first run
            btnOK.Enabled = false;
        }

        private void txtFileName_TextChanged(object sender, System.EventArgs e)
        {
            btnOK.Enabled = this.FileName.Length > 0;
            m_bDefaultFileName = 0 == String.Compare(m_rgx.Replace(this.DisplayName, "_"), this.FileName, true);
        }

        /// <summary>
        /// F1 opens the same help topic as the help button, unless another handler has already
        /// handled the request.
        /// </summary>
        private void CreateLibraryForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (hlpevent != null)
            {
                // Ignore previous handle
                if (!hlpevent.Handled)
                {
                    m_btnHelp_Click(null, null);

                    // Set the Handled property to true to indicate the event is handled.
                    hlpevent.Handled = true;
                }
            }
        }

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region GUI Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateLibraryForm));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lbDisplayName = new System.Windows.Forms.Label();
            this.lbDatabaseName = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.txtDisplayName = new System.Windows.Forms.TextBox();
            this.m_btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lbDisplayName
            // 
            resources.ApplyResources(this.lbDisplayName, "lbDisplayName");
            this.lbDisplayName.Name = "lbDisplayName";
            // 
            // lbDatabaseName
            // 
            resources.ApplyResources(this.lbDatabaseName, "lbDatabaseName");
            this.lbDatabaseName.Name = "lbDatabaseName";
            // 
            // txtFileName
            // 
            resources.ApplyResources(this.txtFileName, "txtFileName");
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.TextChanged += new System.EventHandler(this.txtFileName_TextChanged);
            // 
            // txtDisplayName
            // 
            resources.ApplyResources(this.txtDisplayName, "txtDisplayName");
            this.txtDisplayName.Name = "txtDisplayName";
            this.txtDisplayName.TextChanged += new System.EventHandler(this.txtDisplayName_TextChanged);
            // 
            // m_btnHelp
            // 
            resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // CreateLibraryForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.txtDisplayName);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.lbDatabaseName);
            this.Controls.Add(this.lbDisplayName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateLibraryForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.CreateLibraryForm_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.CreateLibraryForm_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
