/*
 * Shows a dialog where the user chooses which content libraries the project uses, and offers
 * commands to update, create, delete, transfer and inspect libraries. The caller constructs the
 * form, then calls InitializeControl, which reads the project's starting configuration and hands
 * over the library dictionary; LoadItemLibraries then builds one checkbox row per library. Ticking
 * or clearing a row writes the Configured flag straight back into the shared LibInfo objects, so
 * GetResult after OK returns the edited dictionary itself. Commands that change libraries reload
 * the rows and reset button states, and user actions also raise UI automation events and waypoint
 * records.
 */
using Autodesk.AdUiaSupport;
using C4;
using CCServerProxies.Content;
using CCServerProxies.KnowledgeLibrary;
using CCServerProxies.Security;
using Connectivity.Library.Client.ContentCenter.Properties;
using Connectivity.Library.Common.ContentCenter.Objects;
using Connectivity.Library.Common.Resources;
using Connectivity.Library.Common.Windows;
using Inventor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using TransferUtility;
using File = System.IO.File;
using Path = System.IO.Path;
using ToolStrip = System.Windows.Forms.ToolStrip;
using ToolStripButton = System.Windows.Forms.ToolStripButton;
using ToolStripGripStyle = System.Windows.Forms.ToolStripGripStyle;
using ToolStripItem = System.Windows.Forms.ToolStripItem;
using ToolStripMenuItem = System.Windows.Forms.ToolStripMenuItem;

namespace Connectivity.Library.Client.ContentCenter.Browse
{
    public partial class ConfigureLibraryForm : Form
    {
        /// <summary>
        /// Positions in listLibraries.SmallImageList; Initialize adds the six images in this same
        /// order, so the constants and the image order must change together.
        /// </summary>
        private const int LIBREADONLYIMAGEINDEX = 0;
        private const int LIBREADWRITEIMAGEINDEX = 1;
        private const int LIBREADONLYMIGRATEIMAGEINDEX = 2;
        private const int LIBREADWRITEMIGRATEIMAGEINDEX = 3;
        private const int LIBREADONLYSYNCIMAGEINDEX = 4;
        private const int LIBREADWRITESYNCIMAGEINDEX = 5;
        /// <summary>
        /// Set from InitializeControl; when false, AdjustButtonState keeps OK and Update disabled,
        /// and the caption shows the read-only format.
        /// </summary>
        private bool m_bUserCanModifyPrj;
        /// <summary>
        /// Keyed by library ID and shared with the caller: checkbox edits, deletions and server
        /// refreshes all change this same instance.
        /// </summary>
        private Dictionary<string, LibInfo> m_libs;
        /// <summary>
        /// Set by a mouse click on the list and cleared by listLibraries_ItemCheck once it has
        /// blocked a click on an inherited library.
        /// </summary>
        private bool m_bClicked;
        /// <summary>
        /// Set by MouseUp and ItemCheck; the properties and open-in-folder commands act on this
        /// library rather than on the current selection.
        /// </summary>
        private LibInfo m_selectedLib;
        private ResourceManagerUtil m_res = new ResourceManagerUtil();
        /// <summary>
        /// IDs that were configured when the dialog opened; ShowUpdateToolWizard compares the
        /// current checks against this list.
        /// </summary>
        private List<String> m_inputConfiguration = new List<string>();
        /// <summary>
        /// Keys are lowercased library IDs, so lookups from here into m_libs use the lowercased
        /// form.
        /// </summary>
        private Dictionary<String, ListViewItem> m_dicLibIdtoLVItem = new Dictionary<string, ListViewItem>();
        /// <summary>
        /// Filled by LoadItemLibraries with the IDs of read-write libraries whose update check
        /// returned 1; read-only libraries are never added.
        /// </summary>
        private List<string> m_needUpdateLibries = new List<string>();
        private SecurityContext m_sc = null;
        private bool m_isDCConfiged;
        /// <summary>
        /// Static, so the result of one assembly scan is shared by every instance of the dialog.
        /// </summary>
        private static bool m_isVaultAddinInstalled;
        private static bool m_isInitVAI;

        /// <summary>
        /// InitializeComponent must run first because Initialize works on the designer's controls,
        /// and m_isDCConfiged must be set before Initialize because AdjustContextMenuState reads it
        /// to enable Create.
        /// </summary>
        public ConfigureLibraryForm(SecurityContext sc)
        {
            InitializeComponent();
            m_sc = sc;
            m_isDCConfiged = (m_sc.AccessOption == SecurityContext.AccessOptionEnum.DesktopContent);
            Initialize();
        }

        /// <summary>
        /// Adds run-time parts the designer does not create: the help icon, the five toolbar
        /// buttons, the row image list, the extra context-menu item and the saved window size.
        /// </summary>
        private void Initialize()
        {
            // Applies the host application's current font to the form and its child controls.
            FontUtil.SetControlFont(this, InvAppWrapper.CurrentFont);
            ImageList btnImageList = new ImageList();
            // The resource is an Icon; adding it to an ImageList yields an Image that the button
            // can show.
            btnImageList.Images.Add((System.Drawing.Icon)m_res.GetObject("command.help"));
            m_btnHelp.Image = btnImageList.Images[0];

            // The AccessibleName set here is what m_toolBar_ItemClick passes as the automation
            // event name.
            ToolStripButton NewButton(string name, string text, System.Drawing.Image image)
            {
                ToolStripButton button = new ToolStripButton(text, image);
                button.Name = name;
                button.AccessibleName = text;
                return button;
            }
            m_tbbUpdateTool = NewButton("m_tbbUpdateTool", "Update", Resources.UpdateTool);
            m_tbbAddLibs = NewButton("m_tbbAddLibs", "Create", Resources.AddLibrary);
            m_tbbDelLibs = NewButton("m_tbbDelLibs", "Delete", Resources.DeleteLibrary);
            m_tbbTransferLibs = NewButton("m_tbbTransferLibs", "Transfer", Resources.TransferLibraries);
            m_tbbLibProp = NewButton("m_tbbLibProp", "Properties", Resources.LibraryProperties);
            m_toolBar.Items.AddRange(new ToolStripItem[] { m_tbbUpdateTool, m_tbbAddLibs, m_tbbDelLibs, m_tbbTransferLibs, m_tbbLibProp });
            // Replaces the toolbar's default renderer with the plain one.
            m_toolBar.Renderer = new ToolStripPlainRenderer();

            // The image indexes follow the LIB*IMAGEINDEX constants.
            listLibraries.CheckBoxes = true;
            // Row images are chosen by ImageIndex in LoadItemLibraries, which needs this list in
            // place first.
            listLibraries.SmallImageList = new ImageList();
            listLibraries.SmallImageList.Images.AddRange(new System.Drawing.Image[] {
                Resources.LibReadOnly, Resources.LibReadWrite, Resources.LibReadOnlyMigrate,
                Resources.LibReadWriteMigrate, Resources.LibReadOnlySync, Resources.LibReadWriteSync });

            // Added after the designer's Delete and Properties items, so it is the last entry in
            // the context menu.
            ToolStripMenuItem mnuOpenInExplorer = new ToolStripMenuItem("Open in Explorer", null, mnuOpenInExplorer_Click);
            mnuOpenInExplorer.Name = "mnuOpenInExplorer";
            ContextMenu1.Items.Add(mnuOpenInExplorer);
            listLibraries.ContextMenuStrip = ContextMenu1;
            // Starts with no library selected, which disables delete and properties until a row is
            // clicked.
            AdjustContextMenuState(null);

            // The size that FormClosing saved.
            System.Drawing.Size size = RegistryUtils.GetConfigureFormSize();
            // An empty size means none was saved, and the designer's size is kept.
            if (!size.IsEmpty)
                Size = size;
        }

        /// <summary>
        /// Rebuilds every row from m_libs and refills the ID-to-row map and the needs-update list,
        /// so it can run again after any command changes the libraries.
        /// </summary>
        private void LoadItemLibraries()
        {
            listLibraries.Items.Clear();
            m_dicLibIdtoLVItem.Clear();
            m_needUpdateLibries.Clear();
            // BeginUpdate and EndUpdate hold off repainting until all rows have been added.
            listLibraries.BeginUpdate();
            var centrum = new ManagedCentrum();
            foreach (LibInfo lib in m_libs.Values)
            {
                ListViewItem item = new ListViewItem();
                item.Tag = lib;

                // The first column holds only the checkbox, so the name is the first subitem, then
                // access and included status.
                item.SubItems.Add(lib.DisplayName);
                string strAcess = string.Empty;
                int shouldSync = 0;
                // The update check runs only for available libraries that are not standard; for
                // the rest shouldSync stays 0 and the plain read-only or read-write image is used.
                if (!lib.Standard && lib.Available)
                {
                    shouldSync = centrum.LibraryNeedsUpdate(lib.ID.ToLower());
                }
                bool bReadOnly = lib.ReadOnly;
                // An unavailable library shows a third resource text instead of its read-only or
                // read-write access.
                if (lib.Available)
                {
                    if (bReadOnly)
                    {
                        strAcess = m_res.GetString("library.readonly");
                    }
                    else
                    {
                        strAcess = m_res.GetString("library.readwrite");
                    }
                }
                else
                {
                    strAcess = m_res.GetString("LIB_ISSIGNEDIN_FALSE");
                }
                item.SubItems.Add(strAcess);
                item.SubItems.Add(lib.Inherited ? m_res.GetString("LIB_INCLUDED_TRUE") : m_res.GetString("LIB_INCLUDED_FALSE"));

                // Red marks an unavailable library, but the inherited check below runs later, so
                // an inherited library that is also unavailable ends up dark gray.
                if (!lib.Available)
                {
                    item.ForeColor = System.Drawing.Color.Red;
                }
                if (lib.Configured)
                {
                    item.Checked = true;
                }
                if (lib.Inherited)
                {
                    item.ForeColor = System.Drawing.Color.DarkGray;
                }
                // Worked example: a read-only library that needs update and is migrated gets index
                // 4 (read-only sync); if it is not migrated it gets index 2 (read-only migrate);
                // if no update is needed it gets index 0.
                if (bReadOnly)
                {
                    if (shouldSync == 1)
                    {
                        if (centrum.GetLibrary(lib.ID.ToLower()).GetIsMigrated())//get IsMigrated directly becaust 3rd party Don't have MigrateFromAdmsToDC function
                            item.ImageIndex = LIBREADONLYSYNCIMAGEINDEX;
                        else
                            item.ImageIndex = LIBREADONLYMIGRATEIMAGEINDEX;
                    }
                    else
                        item.ImageIndex = LIBREADONLYIMAGEINDEX;
                }
                else
                {
                    // Read-write works the same way with indexes 5, 3 and 1; only in this branch
                    // is the ID added to the needs-update list used by the Update command.
                    if (shouldSync == 1)
                    {
                        //already treated as migrated
                        if (centrum.GetLibrary(lib.ID.ToLower()).GetIsMigrated())
                            item.ImageIndex = LIBREADWRITESYNCIMAGEINDEX;
                        else
                            item.ImageIndex = LIBREADWRITEMIGRATEIMAGEINDEX;
                        m_needUpdateLibries.Add(lib.ID);
                    }
                    else
                        item.ImageIndex = LIBREADWRITEIMAGEINDEX;
                }


                listLibraries.Items.Add(item);

                // Add throws if two libraries share the same lowercased ID.
                m_dicLibIdtoLVItem.Add(lib.ID.ToLower(), item);
            }
            listLibraries.EndUpdate();
        }

        /// <summary>
        /// Sets the list of libraries to be displayed in the dialog.
        /// </summary>
        /// <param name="libs">The libraries to be displayed.</param>
        public void InitializeControl(string projectName, string serverName, string username, bool isProjectModificable,
            Dictionary<string, LibInfo> libs, string strConfigInFile)
        {
            // Must run before the form is shown, since it loads the rows and the input
            // configuration.
            m_bUserCanModifyPrj = isProjectModificable;
            // In desktop-content mode the server label shows m_sc.Ticket and stays a clickable
            // link that lbServerNameValue_LinkClicked opens as a folder; otherwise it shows the
            // server name and LinkArea(0, 0) leaves no part of it clickable.
            if (m_isDCConfiged)
            {
                lbServerNameValue.Text = m_sc.Ticket;
                lbAccessValue.Text = m_res.GetString("clf.DesktopContent.Text");
                lbAccessValue.Font = new System.Drawing.Font(InvAppWrapper.CurrentFont, System.Drawing.FontStyle.Bold);
            }
            else
            {
                lbAccessValue.Text = m_res.GetString("clf.ADMS.Text");
                lbAccessValue.Font = new System.Drawing.Font(InvAppWrapper.CurrentFont, System.Drawing.FontStyle.Bold);
                lbServerNameValue.Text = serverName;
                lbServerNameValue.Font = new System.Drawing.Font(InvAppWrapper.CurrentFont, System.Drawing.FontStyle.Bold);
                lbServerNameValue.LinkArea = new LinkArea(0, 0);
            }
            // Drops the folder and the extension: "C:\\Work\\Design.prj" becomes "Design". The
            // last part of the path must contain a dot, or Substring is given a length of -1 and
            // throws.
            string sName = projectName.Substring(projectName.LastIndexOf("\\") + 1);
            sName = sName.Substring(0, sName.LastIndexOf('.'));

            if (m_bUserCanModifyPrj == false)
            {
                sName = string.Format(m_res.GetString("Configure.ReadOnlyFmt"), sName);
            }
            this.Text = string.Format(m_res.GetString("Configure.CaptionFmt"), sName);

            XmlDocument doc = new System.Xml.XmlDocument();
            // With no resolver, external entities and DTDs in the configuration text are not
            // fetched.
            doc.XmlResolver = null;
            doc.LoadXml(strConfigInFile);
            // The "//Library" XPath matches Library elements at any depth, and each one's
            // InternalName attribute is recorded.
            XmlNodeList libnames = doc.SelectNodes("//Library");
            foreach (var node in libnames)
            {
                string strItemName = ((XmlElement)node).GetAttribute("InternalName");
                m_inputConfiguration.Add(strItemName);
            }

            //the inherited and configured libs are added to the input configuration.
            foreach (LibInfo lib in libs.Values)
            {
                if (lib.Inherited && lib.Configured)
                {
                    if (m_inputConfiguration.Contains(lib.ID) == false)
                    {
                        m_inputConfiguration.Add(lib.ID);
                    }
                }
            }

            m_libs = libs;

            LoadItemLibraries();
        }

        /// <summary>
        /// A new SignInUtil is created on each call and asked whether the user is signed in.
        /// </summary>
        private bool SignedInForEdit()
        {
            SignInUtil siu = new SignInUtil();
            return siu.IsSignedIn();
        }

        /// <summary>
        /// Runs the action on the UI thread through Invoke, started from a thread-pool task, so the
        /// caller returns before the action runs; dialogs and message boxes shown this way appear
        /// after the current event handler has finished.
        /// </summary>
        private void InvokeAction(Action action)
        {
            Task.Run(() => Invoke(new Action(() => { action(); })));
        }

        private void InvokeMessageBox(string text, string caption, MessageBoxIcon icon)
        {
            InvokeAction(() =>
            {
                MessageBox.Show(text, caption, MessageBoxButtons.OK, icon);
            });
        }

        /// <summary>
        /// Runs the update wizard only when the user is signed in, the checks still match the
        /// project's saved configuration, and at least one configured library is in the
        /// needs-update list.
        /// </summary>
        private void ShowUpdateToolWizard()
        {
            if (!SignedInForEdit())
            {
                return;
            }

            sendCIP("UpdateLibrary");

            Cursor.Current = Cursors.WaitCursor;

            Dictionary<string, LibInfo> libs = GetResult();

            List<string> cfgs = new List<string>();
            foreach (LibInfo lib in libs.Values)
            {
                if (lib.Configured)
                    cfgs.Add(lib.ID);
            }
            // If the user changed the checks without saving, the wizard would work on a different
            // set from the project, so the user is warned to save first and nothing else happens.
            if (ConfigsAreSimilar(cfgs, m_inputConfiguration) == false)
            {
                string strMessage = m_res.GetString("warning.SaveProject");
                string strTitle = m_res.GetString("CopyToLibrary.msgWarnCaption");
                InvokeMessageBox(strMessage, strTitle, MessageBoxIcon.Warning);
                return;
            }


            // Stays true unless a configured ID is found in m_needUpdateLibries; for example, if
            // the only library needing update is unchecked, the informational message is shown
            // instead.
            bool isNeedNotUpdate = true;
            foreach (string libId in cfgs)
            {
                if (m_needUpdateLibries.Contains(libId))
                {
                    isNeedNotUpdate = false;
                    break;
                }
            }
            if (isNeedNotUpdate)
            {
                string strMessage = m_res.GetString("ContentUpdateTool.NoNeedUpdate");
                string strTitle = m_res.GetString("ContentCenter");
                InvokeMessageBox(strMessage, strTitle, MessageBoxIcon.Information);
                return;
            }

            // The calls run in this order: create the tool instance, signal the command start,
            // show the wizard modally, then signal the command end.
            UpdateToolUtility toolUtility = new UpdateToolUtility();
            toolUtility.CreateInstance(); //Start CCTU
            toolUtility.OnBeginCommand(); // green arrow on                        
            toolUtility.ShowWizard();
            toolUtility.OnEndCommand(); // green arrow off

            bool isNeedRefreshCache = false;
            // Only when the tool reports that its cache changed does the form refresh the content
            // cache and rebuild the rows.
            toolUtility.GetNeedRefreshCache(ref isNeedRefreshCache);
            if (isNeedRefreshCache)
            {
                InvAppWrapper.Application.ContentCenter.Refresh(false);//Refresh Inventor's Cache for connecting to server ,otherwise "There is currently no backup administration server available." string display.
                LoadItemLibraries();
                AdjustContextMenuState(null);
            }

            Cursor.Current = Cursors.Default;
        }

        private void listLibraries_MouseClick(object sender, MouseEventArgs e)
        {
            // Lets listLibraries_ItemCheck tell a mouse click from a check change made in code.
            m_bClicked = true;
        }

        /// <summary>
        /// Writes each accepted check change into the matching LibInfo.Configured value and then
        /// updates the button states.
        /// </summary>
        private void listLibraries_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ListViewItem item = listLibraries.Items[e.Index];
            m_selectedLib = item.Tag as LibInfo;
            // For an inherited library a clicked check is reverted and the row deselected; the
            // flag is cleared so the next change is judged on its own.
            if (m_selectedLib.Inherited)
            {
                if (m_bClicked == true)
                {
                    m_bClicked = false;

                    item.Selected = false;
                    item.Focused = false;

                    e.NewValue = e.CurrentValue;
                }
            }
            // Only an exact Ctrl or Shift modifier is matched; the change is dropped and the
            // method returns before Configured or the buttons are updated.
            if ((Control.ModifierKeys == Keys.Control) || (Control.ModifierKeys == Keys.Shift))//click on Mouse while pressing Ctrl/Shift, even it selected many item, everytime only response mousemove item.
            {
                e.NewValue = e.CurrentValue; //keep the state, don't changed.
                return;
            }

            // Finds the row's lowercased ID in the map by comparing rows, then uses that key to
            // index m_libs.
            foreach (String strItemId in m_dicLibIdtoLVItem.Keys)
            {
                if (m_dicLibIdtoLVItem[strItemId] == item)
                {
                    if (e.NewValue == CheckState.Checked)
                    {
                        m_libs[strItemId].Configured = true;
                    }
                    else
                    {
                        m_libs[strItemId].Configured = false;
                    }
                    break;
                }
            }
            AdjustButtonState();
        }

        /// <summary>
        /// Column 0 holds only the checkboxes and does not sort. Clicking the current sort column
        /// flips its order, and clicking another column sorts it ascending. The sorter must already
        /// be set, which happens in ConfigureLibraryForm_Load.
        /// </summary>
        private void listLibraries_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == 0)
                return;
            LVItemColSorter oSorter = listLibraries.ListViewItemSorter as LVItemColSorter;

            if (e.Column == oSorter.SortColumn)
            {
                if (oSorter.OrderOfSort == SortOrder.Ascending)
                    oSorter.OrderOfSort = SortOrder.Descending;
                else
                    oSorter.OrderOfSort = SortOrder.Ascending;
            }
            else
            {
                oSorter.OrderOfSort = SortOrder.Ascending;
                oSorter.SortColumn = e.Column;
            }
            this.listLibraries.Sort();
        }

        private void ConfigureLibraryForm_Load(object sender, EventArgs e)
        {

            // Installs the column sorter that listLibraries_ColumnClick later casts and changes.
            listLibraries.ListViewItemSorter = new LVItemColSorter();
            this.listLibraries.Sorting = SortOrder.Ascending;
            this.listLibraries.Sort();

            // Runs after the rows and m_bUserCanModifyPrj have been set by InitializeControl, so
            // the Update and OK buttons reflect them.
            AdjustButtonState();
        }

        /// <summary>
        /// Writes a waypoint element to the host application only when it exists and has waypoint
        /// recording enabled; the extra text goes into the element as further attributes.
        /// </summary>
        private void sendCIP(string commandName, string additionalAttributes = null)
        {
            Inventor.Application application = InvAppWrapper.Application;
            if (application != null && application.IsCIPEnabled)
            {
                string waypoint = $"<CIPWaypoint type=\"WContentCenterConfigurationCmd\" ACommandName=\"{commandName}\" {additionalAttributes}/>";
                // Every '&' in the whole element, including the extra attributes, is turned into
                // '_'.
                waypoint = waypoint.Replace("&", "_");
                application.WriteCIPWaypoint(waypoint);
            }
        }

        /// <summary>
        /// Records the configured state of each standard library and closes the dialog; the checks
        /// themselves were already stored in m_libs as the user made them.
        /// </summary>
        private void m_btnOK_Click(object sender, System.EventArgs e)
        {
            Control ctrl = sender as Control;
            this.FireInvokeEvent(ctrl, ctrl?.Text);// send automation ID to UIA hub.

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            string cfgTemplate = "{0}=\"{1}\" ";
            string cfgValue = "";
            foreach (LibInfo info in m_libs.Values)
            {
                if (info.Standard == true)
                {
                    // Worked example: a standard library attached as "Steel Parts" and checked
                    // adds SteelParts="1" followed by a space; unchecked it adds "0".
                    string attachment = info.AttachName.Replace(" ", string.Empty);
                    string cfg = string.Format(cfgTemplate, attachment, info.Configured ? 1 : 0);
                    cfgValue += cfg;
                }
            }
            sendCIP("ConfigureLibraries", cfgValue);
            this.Close();
        }

        /// <summary>
        /// Returns the same dictionary the dialog has been editing, not a copy.
        /// </summary>
        public Dictionary<string, LibInfo> GetResult()
        {
            return m_libs;
        }

        private void m_btnCancel_Click(object sender, System.EventArgs e)
        {
            Control ctrl = sender as Control;
            this.FireInvokeEvent(ctrl, ctrl?.Text);// send automation ID to UIA hub.

            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Raises the invoke automation event named after the clicked button, then sends the click
        /// to the matching command.
        /// </summary>
        private void m_toolBar_ItemClick(object sender, ToolStripItemClickedEventArgs e)
        {
            this.FireInvokeEvent(sender as ToolStrip, e.ClickedItem.AccessibleName);

            if (e.ClickedItem == m_tbbTransferLibs)
            {
                RunTransferUtility();
            }
            else if (e.ClickedItem == m_tbbUpdateTool)
            {
                ShowUpdateToolWizard();
            }
            else if (e.ClickedItem == m_tbbLibProp)
            {
                // Called with null arguments so that the menu-only automation event in
                // mnuProperties_Click is skipped.
                this.mnuProperties_Click(null, null);
            }
            else if (e.ClickedItem == m_tbbAddLibs)
            {
                CreateLibrary();
            }
            else if (e.ClickedItem == m_tbbDelLibs)
            {
                DeleteLibrary();
            }
        }

        private void RunTransferUtility()
        {
            // In desktop-content mode the transfer needs the add-in checked by
            // IsVaultAddinInstalled; if it is not loaded, a warning is shown and nothing is
            // transferred.
            if(m_isDCConfiged)
            {
                if (!IsVaultAddinInstalled())
                {
                    sendCIP("TransferUtilityNotAplicable");
                    string strMessage = m_res.GetString("TU.VaultClientNotAvailable");
                    string strTitle = m_res.GetString("TU.TransferTitle");
               
                    InvokeMessageBox(strMessage, strTitle, MessageBoxIcon.Warning);
                    return;
                }
            }
            sendCIP("TransferUtility");

            // After the transfer the server libraries are read again and the rows rebuilt, since
            // the transfer can add libraries or change their state.
            TransferStarter.Instance.RunTransferCommand(false, m_sc);

            // Just reload libraries from server.
            RefreshServerLibraries();
            LoadItemLibraries();
            AdjustContextMenuState(null);
        }

        /// <summary>
        /// For Transfer Utility only.
        /// </summary>
        private void RefreshServerLibraries()
        {
            // Refreshes the centrum's cache, then marks every known library unavailable and sets
            // back to available only those the server returns.
            ManagedCentrum centrum = new ManagedCentrum();
            centrum.Refresh();

            // get libraries from server
            CCServerProxies.KnowledgeLibrary.KnowledgeLibrary[] libs = null;
            // Any error from the server call is swallowed and libs stays null, so every library is
            // left unavailable.
            try
            {
                libs = KnowledgeLibraryServiceMethods.FindKnowledgeLibrariesByPartitionId(m_sc,
                    KnowledgeLibraryServiceMethods.CurrentPartitionId);
            }
            catch { }

            foreach (LibInfo li in m_libs.Values)
            {
                li.Available = false;
            }

            if (libs == null)
                return;

            foreach (CCServerProxies.KnowledgeLibrary.KnowledgeLibrary lib in libs)
            {
                LibraryInfo info = ContentServiceMethods.GetLibraryInfo(m_sc, lib.Name);
                // A server library with no library info is skipped and stays unavailable if it was
                // already listed.
                if (info == null)
                    continue;

                LibInfo libInfo;
                // Libraries are keyed by their GUID string; one not yet known is created as a new
                // entry, and one already known is updated in place.
                if (!m_libs.TryGetValue(lib.LibraryGuid.ToString(), out libInfo))
                {
                    libInfo = new LibInfo(info.DisplayName, m_sc.RemoteHost, lib.Name, lib.LibraryGuid.ToString(), false, true, false, info.ReadOnly);
                }
                else
                {
                    libInfo.DisplayName = info.DisplayName;
                    libInfo.AttachName = lib.Name;
                    libInfo.ID = lib.LibraryGuid.ToString();
                    libInfo.ReadOnly = info.ReadOnly;
                    libInfo.Available = true;
                }
                libInfo.FullPath = lib.FullPath;
                libInfo.DbSize = lib.DbSize;
                libInfo.CreateDate = lib.CreateDate;
                libInfo.DbVersion = lib.DbVersion;
                m_libs[lib.LibraryGuid.ToString()] = libInfo;
            }
        }

        /// <summary>
        /// Deletes the first selected library's files through the shell. At least one row must be
        /// selected; the toolbar button and menu item are enabled only when exactly one is.
        /// </summary>
        private void DeleteLibrary()
        {
            LibInfo selectedLib = listLibraries.SelectedItems[0].Tag as LibInfo;
            bool res = true;
            try
            {
                // The form is disabled during the shell operation and re-enabled and reactivated
                // in finally, even if the delete throws.
                Enabled = false;
                Win32API.SHFileOperationDelete(selectedLib.FullPath);
            }
            catch
            {
                res = false;
            }
            finally
            {
                this.Activate();
                Enabled = true;
            }

            sendCIP(res ? "DeleteLibrary" : "DeleteLibraryFailed");

            if (res)
            {
                // Only after a successful delete is the library removed from m_libs and the rows
                // rebuilt.
                m_libs.Remove(selectedLib.ID);
                LoadItemLibraries();
                AdjustContextMenuState(null);
            }
        }

        private void CreateLibrary()
        {
            // Without a security context from sign-in the command returns silently.
            SignInUtil signIn = new SignInUtil();
            SecurityContext sc = signIn.GetSecurityContext();
            if (sc == null)
            {
                return;
            }
            InvokeAction(() =>
            {
                // The form receives m_libs and the security context; the rows are rebuilt only
                // when it closes with OK.
                using (CreateLibraryForm createForm = new CreateLibraryForm(m_libs, sc))
                {
                    if (createForm.ShowDialog(this) == DialogResult.OK)
                    {
                        sendCIP("CreateLibrary");
                        LoadItemLibraries();
                        AdjustContextMenuState(null);
                    }
                }
            });
        }

        private void AdjustButtonState()
        {
            // Update needs a modifiable project and at least one library that is both available
            // and configured.
            m_tbbUpdateTool.Enabled = m_bUserCanModifyPrj && (AvailableConfiguredCount() > 0);
            m_btnOK.Enabled = m_bUserCanModifyPrj;
        }

        private void AdjustContextMenuState(LibInfo lib)
        {
            // With no library, or one that is unavailable, delete and properties are disabled.
            if (lib == null || lib != null && !lib.Available)
            {
                mnuProperties.Enabled = false;
                m_tbbDelLibs.Enabled = false;
                m_tbbLibProp.Enabled = false;
            }
            else
            {
                mnuProperties.Enabled = (listLibraries.SelectedItems.Count > 0) && m_isDCConfiged;
                // Outside desktop-content mode these stay disabled; in it, delete and properties
                // need exactly one selected row.
                m_tbbDelLibs.Enabled = (listLibraries.SelectedItems.Count == 1) && m_isDCConfiged;
                m_tbbLibProp.Enabled = (listLibraries.SelectedItems.Count == 1) && m_isDCConfiged;
            }
            // Both context-menu items end up mirroring the toolbar buttons, so Properties in the
            // menu also needs exactly one selection.
            mnuDeleteLibrary.Enabled = m_tbbDelLibs.Enabled;
            mnuProperties.Enabled = m_tbbLibProp.Enabled;
            // Creating a library is offered only in desktop-content mode, whatever the selection.
            m_tbbAddLibs.Enabled = m_isDCConfiged;
        }

        private void m_btnHelp_Click(object sender, System.EventArgs e)
        {
            sendCIP("Help");
            // Shows the help topic for this dialog; the F1 key also reaches it through
            // ConfigureLibraryForm_HelpRequested.
            RegistryUtils.ShowHelpOfTheTopic("CC_ConfigureLibrary_Dialog.htm");
        }

        // number of available configured libraries
        private int AvailableConfiguredCount()
        {
            // Used by AdjustButtonState to decide whether Update is enabled.
            int count = 0;
            foreach (LibInfo lib in m_libs.Values)
            {
                if (lib.Available && lib.Configured)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Looks through the assemblies loaded in the current domain for a full name containing the
        /// target text, ignoring case.
        /// </summary>
        public bool IsVaultAddinInstalled()
        {
            // Only a positive result is cached, so while the add-in is not found every call scans
            // the assemblies again.
            if (m_isInitVAI)
            {
                return m_isVaultAddinInstalled;
            }
            m_isVaultAddinInstalled = false;
            Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
            string target = "Connectivity.InventorAddin.EdmAddin";
            foreach (Assembly asm in asms)
            {
                if (asm != null && !string.IsNullOrEmpty(asm.FullName) && asm.FullName.IndexOf(target,StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    m_isVaultAddinInstalled = true;
                    m_isInitVAI = true;
                    break;
                }
            }
            return m_isVaultAddinInstalled;
        }

        /// <summary>
        /// Tries to open the file for writing: an UnauthorizedAccessException gives false, while
        /// any other exception, or success, gives true.
        /// </summary>
        public static bool IsPrjCanModified(string strPrjName)
        {
            FileStream fs = null;
            try
            {
                fs = File.OpenWrite(strPrjName);
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (Exception)
            {
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
            return true;
        }

        /// <summary>
        /// Worked example: ("A","B") against ("B","A") is true; ("A","A") against ("A","B") is
        /// false because B is not found; ("A","B") against ("A","A") is true because only the
        /// counts and membership of the second list are checked.
        /// </summary>
        private bool ConfigsAreSimilar(List<string> first, List<string> second)
        {
            if (first.Count != second.Count)
            {
                return false;
            }
            else
            {
                foreach (string id in second)
                {
                    if (first.Contains(id) == false)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// The automation event is raised only when a menu item sent the click. The dialog uses
        /// m_selectedLib, which may be null if no row has been clicked.
        /// </summary>
        private void mnuProperties_Click(object sender, System.EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item != null)
            {
                FireInvokeEvent(item.Owner, item.Text);
            }
            InvokeAction(() =>
            {
                // Only an OK close reloads the rows and resets the command states.
                using (LibraryPropertyForm propertyForm = new LibraryPropertyForm(m_sc, m_selectedLib))
                {
                    if (propertyForm.ShowDialog(this) == DialogResult.OK)
                    {
                        sendCIP("LibraryProperties");
                        LoadItemLibraries();
                        AdjustContextMenuState(null);
                    }
                }
            });
        }



        /// <summary>
        /// Clicking empty space gives a null item, which clears m_selectedLib and disables the
        /// selection commands.
        /// </summary>
        private void listLibraries_MouseUp(object sender, MouseEventArgs e)
        {
            ListViewItem item = listLibraries.GetItemAt(e.X, e.Y);
            if (item != null)
            {
                // The row index sent is its position in the Items collection.
                FireListMouseEvent(listLibraries, e.Button, listLibraries.Items.IndexOf(item));
            }
            m_selectedLib = item?.Tag as LibInfo;
            AdjustContextMenuState(m_selectedLib);
        }

        private void mnuOpenInExplorer_Click(object sender, EventArgs e)
        {
            if (m_selectedLib != null)
            {
                // Opens a folder window with the library's file selected.
                OpenInExplorer(m_selectedLib.FullPath, true);
            }
        }

        private void listLibraries_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Uses the library from the last mouse-up or check change, not from the event.
            AdjustContextMenuState(m_selectedLib);
        }

        private void mnuDeleteLibrary_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item != null)
            {
                FireInvokeEvent(item.Owner, item.Text);
            }
            // Shares the toolbar's delete path, including its need for a selected row.
            DeleteLibrary();
        }

        private void lbServerNameValue_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only in desktop-content mode is the label's text a folder path that can be opened.
            if (m_isDCConfiged)
            {
                OpenInExplorer(lbServerNameValue.Text, false);
            }
        }
        private void OpenInExplorer(string filePath, bool isSelectFile)
        {
            string arguments;
            Process explorer = new Process();
            try
            {
                sendCIP("OpenInExplorer");
                // Select mode passes "/select, \"path\"" to show the file in its parent folder;
                // folder mode passes "." with the folder as the working directory, so the folder
                // itself opens.
                if (isSelectFile)
                {
                    arguments = string.Format("/select, \"{0}\"", filePath);
                    explorer.StartInfo.WorkingDirectory = Path.GetDirectoryName(filePath);
                }
                else
                {
                    arguments = ".";
                    explorer.StartInfo.WorkingDirectory = filePath;
                }
                explorer.StartInfo.FileName = "explorer.exe";
                explorer.StartInfo.Arguments = arguments;
                // With UseShellExecute off, explorer.exe is started directly with these arguments
                // and working directory.
                explorer.StartInfo.UseShellExecute = false;
                explorer.Start();
            }
            catch (Exception ex)
            {
                // Any failure to start is shown in a message box captioned with the dialog title.
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                explorer.Dispose();
            }
        }

        private void ConfigureLibraryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the size that Initialize restores the next time the dialog opens.
            RegistryUtils.SetConfigureFormSize(Size);
        }

        private void ConfigureLibraryForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Handles F1 once through the help button path and marks it handled so it does not go
            // on to the parent.
            if (hlpevent != null && !hlpevent.Handled)
            {
                this.m_btnHelp_Click(null, null);
                hlpevent.Handled = true;
            }
        }

        //UIA
        #region UIA

        protected UiaAccessibleObjectBase Provider { get; set; }

        /// <summary>
        /// Answers a UI automation root request with a new provider for this form; every other
        /// message goes to the base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == UiaCoreProviderApi.WmGetObject)
            {
                if (m.LParam.ToInt64() == UiaCoreProviderApi.UiaRootObjectId)
                {
                    // Provider stays null until the first such request, and until then the Fire
                    // methods do nothing.
                    this.Provider = new ConfigureLibraryFormAccessibleObject(this);
                    m.Result = UiaCoreProviderApi.UiaReturnRawElementProvider(this.Handle, m.WParam, m.LParam,
                         ElementProxy.StaticWrap(this.Provider));
                    return;
                }
            }
            base.WndProc(ref m);
        }

        public void FireInvokeEvent(Control control, string name)
        {

            // Does nothing without a control, without listening automation clients, or before a
            // provider exists. Otherwise it raises an invoke event with the given name and an
            // empty automation ID.
            if (control == null || !UiaCoreProviderApi.UiaClientsAreListening() || Provider == null)
            {
                return;
            }
            AutomationElementInfo info = ElementInfoHelper.GetAutomationElementInfoFromHandle(control.Handle, this.Handle);
            info.Name = name;
            info.AutomationId = "";

            ElementInfoHelper.RaiseCustomAutomationEvent(Provider, UiaCoreProviderApi.UIA_Invoke_InvokedEventId,
                null, info);
        }
        /// <summary>
        /// Event that the mouse is pressed up.
        /// </summary>
        /// <param name="control"></param>
        private void FireListMouseEvent(Control control, MouseButtons button, int idx)
        {
            // A move or release with no mouse button is ignored.
            if (!UiaCoreProviderApi.UiaClientsAreListening() || Provider == null || button == MouseButtons.None)
            {
                return;
            }
            // Worked example: a left click on the fourth row with no modifier keys gives
            // "MouseClick:Left:None:3".
            string eventdata = $"MouseClick:{button}:{Control.ModifierKeys}:{idx}";
            AutomationElementInfo info = ElementInfoHelper.GetAutomationElementInfoFromHandle(control.Handle, this.Handle);

            ElementInfoHelper.RaiseCustomAutomationEvent(Provider, UiaCoreProviderApi.UIA_ContentCenter_ConfigLib_MouseClick,
                eventdata, info);
        }
        #endregion UIA
    }
}
