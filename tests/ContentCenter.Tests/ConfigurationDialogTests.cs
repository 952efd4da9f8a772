/*
 * These tests drive the configuration dialog end to end. Each test passes Harness.Show an action
 * that runs against the open form, presses its buttons, toolbar items and rows, and returns the
 * changed flag and the result XML. The tests then check that XML, the form's state or the .idcl
 * records that the stubs keep in the library store folder. The stubs read their settings from
 * environment variables, so a test changes their behaviour by setting CC_LIBRARY_STORE,
 * CC_ACCESS_OPTION or PATH. It restores PATH when it has finished.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Connectivity.Library.Client.ContentCenter.Browse;
using Xunit;

namespace ContentCenter.Tests
{
    /// <summary>One test for each task of the configuration dialog, opened through ConfUIClient.</summary>
    public sealed class ConfigurationDialogTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so each test gets its own
        /// Harness, and Dispose runs after that test.
        /// </summary>
        private readonly Harness m_harness = new Harness();

        public void Dispose()
        {
            m_harness.Dispose();
        }

        [Fact]
        public void OkAfterCheckingOneMoreLibraryReturnsTheRewrittenConfiguration()
        {
            string res;
            bool changed = m_harness.Show(form =>
            {
                Harness.Row(form, "Fixtures").Checked = true;
                Harness.Find<Button>(form, "m_btnOK").PerformClick();
            }, out res);

            // The newly checked Fixtures comes last, after the libraries that were already
            // configured. Standard Parts is missing because it is inherited.
            Assert.True(changed);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(res);
            // One Library element per configured library that is not inherited.
            Assert.Equal(new[] { Harness.Fasteners, Harness.MyParts, Harness.Fixtures },
                doc.SelectNodes("//ConfiguredLibraries/Library").Cast<XmlElement>().Select(e => e.GetAttribute("InternalName")));
        }

        [Fact]
        public void UnchangedSelectionCancelAndNoSecurityContextReturnFalse()
        {
            string res;
            // Pressing OK with the selection as it was loaded counts as no change.
            Assert.False(m_harness.Show(form => Harness.Find<Button>(form, "m_btnOK").PerformClick(), out res));
            Assert.False(m_harness.Show(form => Harness.Find<Button>(form, "m_btnCancel").PerformClick(), out res));
            // After Cancel, res is the empty string, not null.
            Assert.Equal(string.Empty, res);

            // With no store folder, SignInUtil.GetSecurityContext gives null, and the call returns
            // false with res left null, unlike the empty string that Cancel gives.
            Environment.SetEnvironmentVariable("CC_LIBRARY_STORE", null);
            Assert.False(new ConfUIClient().ShowConfigurationControl("a.prj", "<a/>", "<a/>", "<a/>", out res));
            Assert.Null(res);
        }

        [Fact]
        public void DialogReopensAtTheSizeItWasClosedWith()
        {
            string res;
            System.Drawing.Size original = System.Drawing.Size.Empty;
            // The first show records the starting size and resizes the form to 700×520. The second
            // show expects that size back, then puts the original size back so that later shows
            // start from it.
            m_harness.Show(form => { original = form.Size; form.Size = new System.Drawing.Size(700, 520); }, out res);
            m_harness.Show(form =>
            {
                Assert.Equal(new System.Drawing.Size(700, 520), form.Size);
                form.Size = original;
            }, out res);
        }

        [Fact]
        public void CreatedLibraryIsInTheFolderAndCheckedInTheList()
        {
            string res;
            m_harness.Show(form =>
            {
                // The handler is registered before the toolbar click that opens the create form,
                // so it is ready when that form appears.
                Harness.WhenShown<CreateLibraryForm>(create =>
                {
                    Harness.Find<TextBox>(create, "txtDisplayName").Text = "Bolts: M8";
                    // The file name follows the display name, with the invalid character replaced.
                    Assert.Equal("Bolts_ M8", Harness.Find<TextBox>(create, "txtFileName").Text);
                    Harness.Find<Button>(create, "btnOK").PerformClick();
                });
                Harness.ClickToolBar(form, "m_tbbAddLibs");
                // The new row appears only after the list reloads, so the test waits for it
                // instead of checking straight away.
                Harness.WaitUntil(() => Harness.Row(form, "Bolts: M8") != null);
                Assert.True(Harness.Row(form, "Bolts: M8").Checked);
            }, out res);
            // The record keeps the display name with its colon. Only the file name, Bolts_ M8, has
            // it replaced.
            Assert.Contains("DisplayName=Bolts: M8", File.ReadAllLines(m_harness.Library("Bolts_ M8")));
        }

        [Fact]
        public void DeletedLibraryLeavesTheFolderAndTheList()
        {
            string res;
            m_harness.Show(form =>
            {
                Harness.ClickRow(form, "Fixtures");
                // Delete acts on the selected row, so Fixtures is clicked first. The row is gone
                // when the click returns, and the file is checked after the dialog closes.
                Harness.ClickToolBar(form, "m_tbbDelLibs");
                Assert.Null(Harness.Row(form, "Fixtures"));
            }, out res);
            Assert.False(File.Exists(m_harness.Library("Fixtures")));
        }

        [Fact]
        public void NewDisplayNameIsWrittenToTheRecordAndShown()
        {
            string res;
            m_harness.Show(form =>
            {
                Harness.WhenShown<LibraryPropertyForm>(props =>
                {
                    Harness.Find<TextBox>(props, "txtDisplayNameValue").Text = "Jigs";
                    Harness.Find<Button>(props, "m_btnOK").PerformClick();
                });
                Harness.ClickRow(form, "Fixtures");
                Harness.ClickToolBar(form, "m_tbbLibProp");
                Harness.WaitUntil(() => Harness.Row(form, "Jigs") != null);
                // The reload leaves no row selected, so Delete, which takes the selected row, is off.
                Assert.False(Harness.Find<ToolStrip>(form, "m_toolBar").Items["m_tbbDelLibs"].Enabled);
            }, out res);
            // The library keeps its file name, Fixtures. Only the DisplayName line of its record
            // changes.
            Assert.Contains("DisplayName=Jigs", File.ReadAllLines(m_harness.Library("Fixtures")));
        }

        [Fact]
        public void UpdateToolBringsTheLibraryUpToDateAndTheListReloads()
        {
            string res;
            m_harness.Show(form =>
            {
                // 5: read-write and needing an update; 1: read-write and up to date.
                Assert.Equal(5, Harness.Row(form, "My Parts").ImageIndex);
                Harness.ClickRow(form, "My Parts");
                Harness.ClickToolBar(form, "m_tbbUpdateTool");
                // This is checked right after the click, without WaitUntil, so the list has
                // already reloaded by the time the click returns.
                Assert.Equal(1, Harness.Row(form, "My Parts").ImageIndex);
                Assert.False(Harness.Find<ToolStrip>(form, "m_toolBar").Items["m_tbbDelLibs"].Enabled);
            }, out res);
            // 2025 is LibraryStore.CurrentVersion. ShowWizard writes it, with Migrated=True, into
            // every record whose Version is lower or cannot be parsed, which is then read as 0.
            Assert.Contains("Version=2025", File.ReadAllLines(m_harness.Library("MyParts")));
        }

        [Fact]
        public void TransferredLibrariesAppearInTheList()
        {
            // SignInUtil reads this setting, so the dialog gets a Server security context in this
            // test.
            Environment.SetEnvironmentVariable("CC_ACCESS_OPTION", "Server");
            string res;
            m_harness.Show(form =>
            {
                Assert.Null(Harness.Row(form, "Legacy Molds"));
                Harness.ClickToolBar(form, "m_tbbTransferLibs");
                // The transferred library is listed but not checked, because the transfer adds it
                // to the store, not to the project's configuration.
                Assert.False(Harness.Row(form, "Legacy Molds").Checked);
            }, out res);
            // TransferStarter copies only the .idcl files of CC_TRANSFER_SOURCE that the store
            // lacks, so this file exists only after the transfer.
            Assert.True(File.Exists(m_harness.Library("LegacyMolds")));
        }

        [Fact]
        public void ColumnsSortBothWaysAndInheritedLibrariesStayChecked()
        {
            string res;
            m_harness.Show(form =>
            {
                ListView list = Harness.List(form);
                // SubItems[1] is the display-name column, the one the clicks below sort.
                Func<string> order = () => string.Join(",", list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                // On load, configured libraries come first, each group by name.
                Assert.Equal("Fasteners,My Parts,Standard Parts,Fixtures", order());
                // The first click sorts all rows by name in ascending order and drops the
                // configured-first grouping. The second click reverses the order.
                Harness.Raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
                Assert.Equal("Fasteners,Fixtures,My Parts,Standard Parts", order());
                Harness.Raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
                Assert.Equal("Standard Parts,My Parts,Fixtures,Fasteners", order());

                // A click on an inherited library's check box leaves it configured.
                Harness.ClickRow(form, "Standard Parts");
                Harness.Row(form, "Standard Parts").Checked = false;
                Assert.True(form.GetResult()[Harness.StandardParts].Configured);
            }, out res);
        }

        [Fact]
        public void OkWritesTheWaypointAndTheRootProviderCarriesTheFormName()
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            // The stubs write the CIP waypoint and the UIA events to standard output, so it is
            // captured here. The finally block restores it even when an assert fails.
            Console.SetOut(output);
            try
            {
                string res;
                m_harness.Show(form =>
                {
                    // 0x003D is WM_GETOBJECT and -25 is the UIA root object id, matching the
                    // constants in UiaCoreProviderApi.
                    Message m = Message.Create(form.Handle, 0x003D, IntPtr.Zero, new IntPtr(-25));
                    object[] args = { m };
                    // WndProc is protected, so it is called through reflection. Message is a
                    // struct, so the Result that the form sets can be read back only from args[0].
                    typeof(Form).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(form, args);
                    // The stub's UiaReturnRawElementProvider returns a GCHandle to the provider,
                    // so the handle turns back into the object. Handing the provider out also sets
                    // the flag that UiaClientsAreListening reports.
                    object provider = GCHandle.FromIntPtr(((Message)args[0]).Result).Target;
                    Assert.Equal("ConfigureLibraryForm", provider.GetType()
                        .GetMethod("GetAutomationIdCore", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(provider, null));
                    Harness.Find<Button>(form, "m_btnOK").PerformClick();
                }, out res);
            }
            finally
            {
                Console.SetOut(console);
            }
            // Only the standard libraries are reported, with their checked state.
            Assert.Contains("ACommandName=\"ConfigureLibraries\" Fasteners=\"1\" StandardParts=\"1\" />", output.ToString());
            // 20009 is UIA_Invoke_InvokedEventId. ElementInfoHelper takes the name from the
            // control's AccessibleName or Text and the automation id from its Name, which is empty
            // here.
            Assert.Contains("UIA event 20009 on ConfigureLibraryForm: data= name=OK automationId=", output.ToString());
        }

        [Fact]
        public void HelpAndOpenInExplorerStartTheirProgramOnTheTopicAndPath()
        {
            string bin = Path.Combine(m_harness.Root, "bin");
            string log = Path.Combine(m_harness.Root, "started.log");
            Directory.CreateDirectory(bin);
            foreach (string program in new[] { "hh.exe", "explorer.exe" })
            {
                // Each fake program is a shell script that appends its own name, its arguments and
                // its working folder to started.log.
                File.WriteAllText(Path.Combine(bin, program), "#!/bin/sh\necho \"" + program + " $* in $PWD\" >> " + log + "\n");
                System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, program)).WaitForExit();
            }
            string path = Environment.GetEnvironmentVariable("PATH");
            // The fake programs' folder goes first on PATH, so starting hh.exe or explorer.exe by
            // name without the shell runs the scripts.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                string res;
                m_harness.Show(form =>
                {
                    Harness.Find<Button>(form, "m_btnHelp").PerformClick();
                    Harness.ClickRow(form, "Fixtures");
                    Harness.List(form).ContextMenuStrip.Items["mnuOpenInExplorer"].PerformClick();
                    // The dialog starts both programs without waiting for them, so the test polls
                    // until both log lines are written.
                    Harness.WaitUntil(() => File.Exists(log) && File.ReadAllLines(log).Length == 2);
                }, out res);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
            Assert.Equal(new[]
            {
                "hh.exe CC_ConfigureLibrary_Dialog.htm in " + Directory.GetCurrentDirectory(),
                "explorer.exe /select, " + m_harness.Library("Fixtures") + " in " + m_harness.Libraries
            }, File.ReadAllLines(log));
        }

        [Fact]
        public void ReadOnlyProjectCannotBeModified()
        {
            // This is a sysfs file that cannot be opened for writing, so the project counts as not
            // modifiable.
            Assert.False(ConfigureLibraryForm.IsPrjCanModified("/sys/kernel/notes"));
            Assert.True(ConfigureLibraryForm.IsPrjCanModified(Path.Combine(m_harness.Root, "Sample.prj")));
        }

        [Fact]
        public void LibInfoCollectionAddsAndFindsById()
        {
            LibInfoCollection libs = new LibInfoCollection();
            // The fourth constructor argument is the id that the string indexer looks up.
            LibInfo first = new LibInfo("A", "host", "A", "id-a", false, true, true, false);
            LibInfo second = new LibInfo("B", "host", "B", "id-b", false, true, false, true);
            libs.Add(first);
            // Insert(0, ...) puts second ahead of first, which the int indexer then shows.
            libs.Insert(0, second);
            Assert.Same(first, libs["id-a"]);
            Assert.Same(second, libs[0]);
            libs.Remove(second);
            // A missing id gives null rather than throwing.
            Assert.Null(libs["id-b"]);
            Assert.Same(first, Assert.Single(libs));
        }
    }
}
