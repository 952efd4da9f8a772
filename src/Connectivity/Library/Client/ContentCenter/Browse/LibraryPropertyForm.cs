using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Connectivity.Library.Common.Windows;
using Connectivity.Library.Common.ContentCenter.Objects;
using Connectivity.Library.Common.Resources;

namespace Connectivity.Library.Client.ContentCenter.Browse
{
    /// <summary>
    /// Form used to display and edit the properties of a Library
    /// </summary>
    public partial class LibraryPropertyForm : Form
    {
        ResourceManagerUtil m_res = new ResourceManagerUtil();

        private LibInfo m_libToDisplay;

        private CCServerProxies.Security.SecurityContext m_sc;

        /// <summary>
        /// Initializes a new instance of the <see cref="LibraryPropertyForm"/> class.
        /// </summary>
        /// <param name="sc">The security context.</param>
        /// <param name="lib">The library to display.</param>
        public LibraryPropertyForm( CCServerProxies.Security.SecurityContext sc, LibInfo lib )
        {
            // The library is stored before the designer code runs; the security context is only
            // read when OK is clicked, so assigning it last is enough.
            m_libToDisplay = lib;
            InitializeComponent();
            Initialize();
            m_sc = sc;
        }

        private void Initialize()
        {
            FontUtil.SetControlFont(this, InvAppWrapper.CurrentFont);
            this.m_btnOK.Focus();
            //Set up the "Help" button image list.
            ImageList imgHelpList = new ImageList();
            // The resource must be an Icon or the cast throws. It goes through an ImageList so the
            // button receives it as an Image.
            imgHelpList.Images.Add(
                (System.Drawing.Icon)m_res.GetObject("command.help"));

            this.m_btnHelp.Image = imgHelpList.Images[0];

        }

        /// <summary>
        /// Handles the Click event of the btnOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // workaround for AcceptButton.PerformClick()
            (this.Owner as ConfigureLibraryForm)?.FireInvokeEvent(sender as System.Windows.Forms.Control, (sender as System.Windows.Forms.Control)?.Text);

            // get display name from text box
            string dispName = this.txtDisplayNameValue.Text.Trim();

            // fall back to the attach name
            if (string.IsNullOrEmpty(dispName))
            {
                // A blank or whitespace-only entry falls back to the attach name, so the server is
                // never sent an empty display name.
                dispName = m_libToDisplay.AttachName;
            }

            // An unchanged name skips the server call entirely and closes without touching
            // DialogResult.
            if (dispName != m_libToDisplay.DisplayName)
            {
                try
                {
                    // The current server record is fetched and only DisplayName is changed, so its
                    // other fields are written back as they were.
                    CCServerProxies.Content.LibraryInfo libI = 
                        CCServerProxies.Content.ContentServiceMethods.GetLibraryInfo( m_sc, 
                        m_libToDisplay.AttachName );
                    // A missing record counts as a failure. The bare exception below reaches the
                    // general catch and shows the generic reason text.
                    if( null != libI )
                    {  
                        libI.DisplayName = dispName;
                        // The local LibInfo and DialogResult are only updated after the server
                        // update returns. A failure leaves both showing the old state.
                        CCServerProxies.Content.ContentServiceMethods.UpdateLibraryInfo(m_sc, m_libToDisplay.AttachName, libI);
                        this.DialogResult = DialogResult.OK;
                        m_libToDisplay.DisplayName = dispName;

                    }
                    else
                    {
                        throw new System.Exception();
                    }
                                       
                }
                //Code requires to Catch ApplicationException before more-generic exceptions
                catch (System.ApplicationException ae)
                {
                    string strTitle = m_res.GetString("Title.LibPropFailed");

                    string warningMessage;
                    // When the application exception wraps another exception, the inner message is
                    // shown instead of its own.
                    if (ae.InnerException != null)
                    {
                        warningMessage = m_res.GetString("Text.LibPropertyFailed") + "\n\n" +
                            ae.InnerException.Message;
                    }
                    else
                    {
                        warningMessage = m_res.GetString("Text.LibPropertyFailed") + "\n\n" +
                            ae.Message;
                    }

                    MessageBox.Show(warningMessage, strTitle,
                     MessageBoxButtons.OK, MessageBoxIcon.Error);

                    // Every failure branch returns before Close, so the dialog stays open and the
                    // user can edit and retry.
                    this.txtDisplayNameValue.Focus();

                    return;
                }
                catch (System.UnauthorizedAccessException uae)
                {
                    string strTitle = m_res.GetString("Title.LibPropFailed");

                    MessageBox.Show(m_res.GetString("Text.LibPropertyFailed") + "\n\n" +
                        uae.Message, strTitle,
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                catch (System.IO.IOException ie)
                {
                    string strTitle = m_res.GetString("Title.LibPropFailed");

                    MessageBox.Show(m_res.GetString("Text.LibPropertyFailed") + "\n\n" +
                        ie.Message, strTitle,
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;

                }
                catch
                {
                    // Exceptions of any other type show a fixed reason text rather than the
                    // exception message.
                    string strTitle = m_res.GetString("Title.LibPropFailed");

                    MessageBox.Show(m_res.GetString("Text.LibPropertyFailed") + "\n\n" +
                        m_res.GetString("Text.GeneralFailReason"), strTitle,
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // This is reached only when the name was unchanged or the server update succeeded.
            this.Close();

        }

        private void LibraryPropertyForm_Load(object sender, EventArgs e)
        {
            // The fields are filled on Load rather than in the constructor, so they reflect the
            // LibInfo as it is when the dialog is first shown.
            DisplayLibraryProperties();
        }

        /// <summary>
        /// Displays the library properties.
        /// </summary>
        private void DisplayLibraryProperties()
        {
            //get the library properties
            if (m_libToDisplay != null)
            {
                string databaseLocation;
                string permissionInfo;


                string readOnlyText = m_res.GetString("library.readonly");
                string readWriteText = m_res.GetString("LIB_ACCESS_READ_WRITE");

                //to get the file name of the selected database
                if (string.IsNullOrEmpty(m_libToDisplay.FullPath))
                {
                    databaseLocation = "N/A";
                }
                else
                {
                    // Only the file name is shown and the directory is dropped, e.g.
                    // "C:\Data\Parts.db" shows as "Parts.db".
                    databaseLocation = Path.GetFileName(m_libToDisplay.FullPath);
                }

                //Set the label values for the properties
                this.lbCreateDateValue.Text = m_libToDisplay.CreateDate.ToString("d", System.Globalization.DateTimeFormatInfo.CurrentInfo);

                if (m_libToDisplay.ReadOnly)
                {
                    permissionInfo = readOnlyText;
                }
                else
                {
                    permissionInfo = readWriteText;
                }

                this.lbPermissionValue.Text = permissionInfo;
                // The text box starts with the current display name, which btnOK_Click compares
                // against to decide whether to call the server.
                this.txtDisplayNameValue.Text = m_libToDisplay.DisplayName;
                this.lbFileNameValue.Text = databaseLocation;
                this.lbVersionValue.Text = m_libToDisplay.DbVersion;


            }
        }

        /// <summary>
        /// Handles the Click event of the m_btnHelp control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_btnHelp_Click(object sender, System.EventArgs e)
        {
            RegistryUtils.ShowHelpOfTheTopic("CC_DCLibraryProperties_Dialog.htm");
           
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // workaround for AcceptButton.PerformClick()
            (this.Owner as ConfigureLibraryForm)?.FireInvokeEvent(sender as System.Windows.Forms.Control, (sender as System.Windows.Forms.Control)?.Text);

            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Handles the HelpRequested event of the LibraryPropertyForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="hlpevent">The <see cref="System.Windows.Forms.HelpEventArgs"/> instance containing the event data.</param>
        private void LibraryPropertyForm_HelpRequested(object sender,
            System.Windows.Forms.HelpEventArgs hlpevent)
        {
            if ((hlpevent != null) && (!hlpevent.Handled))
            {
                // m_btnHelp_Click ignores both arguments, so nulls are fine here. Marking the
                // event handled stops it from being processed again.
                this.m_btnHelp_Click(null, null);
                hlpevent.Handled = true;
            }

        }
    }
}
