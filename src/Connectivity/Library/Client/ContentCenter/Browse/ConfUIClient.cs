/*
 * Runs the library configuration dialog for a project and turns the user's choices back into
 * configuration XML. The constructor signs in anonymously and caches the server's libraries, keyed
 * by GUID string, in m_serverLibs. ShowConfigurationControl then merges the project's own and
 * inherited library descriptions, read from the given XML, with that cache. It shows
 * ConfigureLibraryForm and, when the set of configured libraries changed, rebuilds the
 * ConfiguredLibraries node. If sign-in yields no security context, the cache stays null and
 * ShowConfigurationControl returns false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using C4;
using CCServerProxies.Security;
using Connectivity.Library.Common.ContentCenter.Objects;
using CCServerProxies.KnowledgeLibrary;
using CCServerProxies.Content;
using CCServerProxies.Performance;

namespace Connectivity.Library.Client.ContentCenter.Browse
{
    public class ConfUIClient
    {
        /// <summary>
        /// Server libraries keyed by GUID string and filled once by Initialize.
        /// ExtractConfiguration matches internal names against these keys, and
        /// AddAvailableLibraries copies entries from here.
        /// </summary>
        private Dictionary<string, LibInfo> m_serverLibs;

        // for server id implmentation
        private SecurityContext m_sc = null;

        public ConfUIClient()
        {
            Initialize();
        }

        private void Initialize()
        {
            SignInUtil signIn = new SignInUtil();

            // CashedServer issue implementation: need to support multiple users
            m_sc = signIn.GetAnonymousSecurityContext();
            // Without a context the method returns before creating m_serverLibs;
            // ShowConfigurationControl checks m_sc for null to detect this.
            if (m_sc == null)
                return;

            // The remote content cache is off while the library list is read. The finally block
            // turns it back on, and it also runs after the catch returns.
            m_sc.UseRemoteContentCache = false;

            m_serverLibs = new Dictionary<string, LibInfo>();
            try
            {
                // Only libraries in the current partition are listed, and a library whose
                // GetLibraryInfo returns null is left out.
                foreach (KnowledgeLibrary lib in KnowledgeLibraryServiceMethods.FindKnowledgeLibrariesByPartitionId(m_sc, KnowledgeLibraryServiceMethods.CurrentPartitionId))
                {
                    LibraryInfo libInfo = ContentServiceMethods.GetLibraryInfo(m_sc, lib.Name);
                    if (libInfo != null)
                    {
                        // Server entries start as not inherited, available and not configured,
                        // with read-only taken from the server's LibraryInfo.
                        LibInfo serLib = new LibInfo(libInfo.DisplayName, m_sc.RemoteHost,
                            lib.Name, lib.LibraryGuid.ToString(), false, true, false, libInfo.ReadOnly);
                        serLib.FullPath = lib.FullPath;
                        serLib.DbSize = lib.DbSize;
                        serLib.CreateDate = lib.CreateDate;
                        serLib.DbVersion = lib.DbVersion;
                        // A duplicate GUID makes Add throw, and the catch then ends the loop,
                        // keeping the entries added before it.
                        m_serverLibs.Add(lib.LibraryGuid.ToString(), serLib);
                    }
                }
            }
            catch
            {
                return;
            }
            finally
            {
                m_sc.UseRemoteContentCache = true;
            }
        }

        public bool ShowConfigurationControl(string strPrjFileName, string strConfigInFile, string strConfigXml, string strInheritedXml, out string strRes)
        {
            // The wait cursor stays on until just before the dialog opens.
            Cursor.Current = Cursors.WaitCursor;

            // Without a security context strRes is null, while every other false return leaves it
            // as an empty string.
            if (m_sc == null)
            {
                strRes = null;
                return false;
            }

            Log logUserAnalytics = new Log("ConfUIClient::ShowConfigurationControl", "");

            strRes = string.Empty;
            ConfigureLibraryForm form = null;
            try
            {
                string strServerName = m_sc.RemoteHost;
                string strUserName = m_sc.UserName;

                Dictionary<string, LibInfo> data = new Dictionary<string, LibInfo>();

                ManagedCentrum centrum = new ManagedCentrum();
                if (false == centrum.Refresh())
                {
                    return false;
                }
                ManagedLibraryConfig conf = centrum.GetLibraryConfig();
                ManagedLibraryConfig confInherited = centrum.GetLibraryConfigInherited();

                conf.ReadFromXml(strConfigXml);
                ManagedLibraryDescription[] confDescriptions = conf.GetLibraryDescriptions();
                confInherited.ReadFromXml(strInheritedXml);
                ManagedLibraryDescription[] confIndescriptions = confInherited.GetLibraryDescriptions();

                // Own descriptions go in first. ExtractConfiguration skips IDs already present, so
                // a library listed in both configurations stays marked as not inherited.
                ExtractConfiguration(confDescriptions, false, ref data);
                ExtractConfiguration(confIndescriptions, true, ref data);
                // Server libraries that are not configured are added as unconfigured entries, and
                // configured ones receive the server's path, size, version and date.
                AddAvailableLibraries(ref data);

                // IDs are lower-cased here and again after the dialog, so the before and after
                // comparison ignores case.
                List<string> existing = new List<string>();
                foreach (LibInfo item in data.Values)
                {
                    if (item.Configured)
                        existing.Add(item.ID.ToLower());
                }

                form = new ConfigureLibraryForm(m_sc);

                // MUI for Non Readonly Project Files
                form.InitializeControl(strPrjFileName, strServerName, strUserName, ConfigureLibraryForm.IsPrjCanModified(strPrjFileName), data, strConfigInFile);

                logUserAnalytics.Dispose();

                Cursor.Current = Cursors.Default;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    Dictionary<string, LibInfo> dataModified = form.GetResult();
                    List<string> modified = new List<string>();
                    foreach (LibInfo item in dataModified.Values)
                    {
                        if (item.Configured)
                            modified.Add(item.ID.ToLower());
                    }
                    // If the same IDs are configured, e.g. a,b before and b,a after, nothing is
                    // written and false is returned with strRes empty.
                    if (ConfigsAreSimilar(modified, existing))
                        return false;

                    List<LibInfo> libsList = new List<LibInfo>();
                    libsList.AddRange(data.Values);

                    // Only configured, non-inherited entries reach the XML; LibsToXml applies that
                    // filter.
                    strRes = LibsToXml(strConfigXml, libsList);
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                // Any exception, including one from the form or from LibsToXml, yields false with
                // strRes left empty.
                return false;
            }
            finally
            {
                // The dialog is disposed on every path, also when InitializeControl throws.
                if (form != null)
                    form.Dispose();
            }
        }

        /// <summary>
        /// Loads the given XML, clears or creates its ConfiguredLibraries node and adds one Library
        /// element for each configured, non-inherited entry, then returns the whole document as a
        /// string.
        /// </summary>
        private string LibsToXml(string strConfigXml, List<LibInfo> libs)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(strConfigXml);
            XmlNode nodeConfigs = doc.SelectSingleNode("//ConfiguredLibraries");
            if (nodeConfigs != null)
            {
                // RemoveAll drops the node's attributes as well as its children, so the node is
                // rebuilt from libs alone.
                nodeConfigs.RemoveAll();
            }
            else
            {
                // If ContentCenterConfig is also missing, root is null and AppendChild throws,
                // which the caller's catch turns into false.
                XmlNode root = doc.SelectSingleNode("//ContentCenterConfig");
                nodeConfigs = doc.CreateElement("ConfiguredLibraries");
                root.AppendChild(nodeConfigs);
            }

            // write every library to the xml
            foreach (LibInfo libInfo in libs)
            {
                // Inherited libraries are left out because they come from the inherited
                // configuration, not from this one.
                if (libInfo.Configured && !libInfo.Inherited)
                {
                    XmlElement eLib = doc.CreateElement("Library");
                    eLib.SetAttribute("DisplayName", libInfo.DisplayName);
                    eLib.SetAttribute("ServerName", libInfo.ServerName);
                    eLib.SetAttribute("LibraryAttachName", libInfo.AttachName);
                    eLib.SetAttribute("InternalName", libInfo.ID);
                    // bool.ToString writes True or False.
                    eLib.SetAttribute("IsReadOnly", libInfo.ReadOnly.ToString());

                    nodeConfigs.AppendChild(eLib);
                }
            }

            return doc.InnerXml;
        }

        /// <summary>
        /// Compare the id's to see if any changes have been made
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        private bool ConfigsAreSimilar(List<string> first, List<string> second)
        {
            // Equal counts and every ID of second found in first make the lists similar, and
            // unequal counts return false at once. With duplicates the test is one-way: first a,b
            // and second a,a count as similar.
            if (first.Count == second.Count)
            {
                foreach (string s in second)
                {
                    if (!first.Contains(s))
                        return false;
                }

                // all items were in first so all are the same
                return true;
            }

            // if they're not the same size, then somethign was changed.
            return false;
        }

        public void Activate(object pAppDisp)
        {
            InvAppWrapper.Activate(pAppDisp);
        }

        /// <summary>
        /// Extract Configuration from ManagedLibraryDescription
        /// </summary>
        /// <param name="confDescriptions">managed lib description</param>
        /// <param name="bInherited">if it is from config in</param>
        /// <param name="data">config data</param>
        private void ExtractConfiguration(ManagedLibraryDescription[] confDescriptions, 
            bool bInherited, ref Dictionary<string, LibInfo> data)
        {
            // One centrum supplies the server name for every entry, including entries also found
            // on the server.
            ManagedCentrum centrum = new ManagedCentrum();
            foreach (ManagedLibraryDescription lib in confDescriptions)
            {
                // A failure on one description is swallowed so the remaining descriptions are
                // still read.
                try
                {
                    string strID = lib.GetInternalName();
                    // The first description for an ID wins, and later ones, such as the inherited
                    // copy of an own library, are skipped.
                    if (data.ContainsKey(strID))
                        continue;

                    string strDispName;      
                    string strServer = centrum.GetServerName();
                    string strAttachNaame;
                    bool isReadOnly;
                    bool bAvailable = false;
                    
                    LibInfo serLib;
                    // A library known to the server takes its names and read-only flag from the
                    // server cache and is marked available. Otherwise the description's values are
                    // used and the library stays unavailable.
                    if (m_serverLibs.TryGetValue(strID, out serLib))
                    {
                        strDispName = serLib.DisplayName;
                        strAttachNaame = serLib.AttachName;
                        isReadOnly = serLib.ReadOnly; //Always get ReadOnly from server
                        bAvailable = true;
                    }
                    else
                    {
                        strDispName = lib.GetDisplayName();
                        strAttachNaame = lib.GetLibraryAttachName();
                        isReadOnly = lib.GetIsReadOnly();
                    }
                    
                    // Entries with an empty display name, server, attach name or ID are left out
                    // of the dialog.
                    if (string.IsNullOrEmpty(strDispName) || string.IsNullOrEmpty(strServer) ||
                        string.IsNullOrEmpty(strAttachNaame) || string.IsNullOrEmpty(strID))
                    {
                        continue;
                    }

                    // Every entry made here is marked configured.
                    LibInfo libInfo = new LibInfo(strDispName, strServer, strAttachNaame, strID, bInherited, bAvailable, true, isReadOnly);
                    data.Add(strID, libInfo);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Merges the server cache into data and runs after both ExtractConfiguration calls.
        /// </summary>
        private void AddAvailableLibraries(ref Dictionary<string, LibInfo> data)
        {
            foreach (KeyValuePair<string, LibInfo> serLib in m_serverLibs)
            {
                LibInfo newLib = serLib.Value;
                if (data.ContainsKey(serLib.Key))
                {
                    LibInfo unconfLib = data[serLib.Key];
                    // Only the server's details are copied; the configured entry keeps its names
                    // and flags.
                    unconfLib.FullPath = newLib.FullPath;
                    unconfLib.DbSize = newLib.DbSize;
                    unconfLib.DbVersion = newLib.DbVersion;
                    unconfLib.CreateDate = newLib.CreateDate;
                }
                else
                {
                    // The same LibInfo object held in m_serverLibs is added, so any change made to
                    // it through data also shows in m_serverLibs.
                    data.Add(newLib.ID, newLib);
                }
            }
        }
    }
}
