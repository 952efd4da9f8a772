/*
 * Drives the library configuration dialog into its refusal and fallback branches and checks both
 * what the dialog shows and what lands in the library files. xUnit builds a new instance for each
 * test, so every test gets its own Harness copy of the sample store, and Dispose deletes it. Each
 * test scripts the dialog inside Harness.Show. Watchers for a modal child form or a message box
 * are armed before the click that opens it, because that click does not return while the child is
 * open.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Connectivity.Library.Client.ContentCenter.Browse;
using Xunit;

namespace ContentCenter.Tests
{
    /// <summary>The refusals and fallbacks that the dialog's jobs rest on.</summary>
    public sealed class ErrorPathTests : IDisposable
    {
        private readonly Harness m_harness = new Harness();

        public void Dispose()
        {
            m_harness.Dispose();
        }

        [Fact]
        public void CreateRefusesInvalidAndTakenNamesAndFallsBackToTheFileName()
        {
            // The text is captured up front so that the final assertion can prove the refused
            // attempt named after this existing library did not overwrite it.
            string fixtures = File.ReadAllText(m_harness.Library("Fixtures"));
            string res;
            m_harness.Show(form =>
            {
                Harness.WhenShown<CreateLibraryForm>(create =>
                {
                    TextBox fileName = Harness.Find<TextBox>(create, "txtFileName");
                    Button ok = Harness.Find<Button>(create, "btnOK");
                    // One name carries a character that is invalid in file names and the other is
                    // already taken; each must raise a box captioned Create Library and leave the
                    // form open.
                    foreach (string refused in new[] { "a|b", "Fixtures" })
                    {
                        fileName.Text = refused;
                        Func<string> caption = Harness.CloseMessageBox();
                        ok.PerformClick();
                        Assert.Equal("Create Library", caption());
                        Assert.True(create.Visible);
                    }
                    // The display name is expected to fall back to the file name without its
                    // extension, as the DisplayName=Empty assertion checks.
                    fileName.Text = "Empty.IDCL";
                    ok.PerformClick();
                });
                Harness.ClickToolBar(form, "m_tbbAddLibs");
                Harness.WaitUntil(() => Harness.Row(form, "Empty") != null);
            }, out res);
            Assert.Equal(5, Directory.GetFiles(m_harness.Libraries).Length);
            Assert.Equal(fixtures, File.ReadAllText(m_harness.Library("Fixtures")));
            Assert.Contains("DisplayName=Empty", File.ReadAllLines(m_harness.Library("Empty")));
        }

        [Fact]
        public void PropertiesSkipAnUnchangedNameAndFallBackToTheAttachName()
        {
            // A fixed old timestamp makes any rewrite of the file visible, since a save would move
            // it forward.
            DateTime old = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            File.SetLastWriteTimeUtc(m_harness.Library("Fixtures"), old);
            string res;
            m_harness.Show(form =>
            {
                // The flag lets the outer script wait until the property form has actually closed
                // before it reaches for the next row.
                bool closed = false;
                Harness.WhenShown<LibraryPropertyForm>(props =>
                {
                    Harness.Find<Button>(props, "m_btnOK").PerformClick();
                    closed = !props.Visible;
                });
                Harness.ClickRow(form, "Fixtures");
                Harness.ClickToolBar(form, "m_tbbLibProp");
                Harness.WaitUntil(() => closed);

                Harness.WhenShown<LibraryPropertyForm>(props =>
                {
                    // A blank name is expected to fall back to the attach name, so the row and the
                    // file both end up as MyParts.
                    Harness.Find<TextBox>(props, "txtDisplayNameValue").Text = "  ";
                    Harness.Find<Button>(props, "m_btnOK").PerformClick();
                });
                Harness.ClickRow(form, "My Parts");
                Harness.ClickToolBar(form, "m_tbbLibProp");
                Harness.WaitUntil(() => Harness.Row(form, "MyParts") != null);
            }, out res);
            Assert.Equal(old, File.GetLastWriteTimeUtc(m_harness.Library("Fixtures")));
            Assert.Contains("DisplayName=MyParts", File.ReadAllLines(m_harness.Library("MyParts")));
        }

        [Fact]
        public void UpdateToolWarnsOfAnUnsavedSelectionAndOfNothingToUpdate()
        {
            string res;
            m_harness.Show(form =>
            {
                // A checked row is treated as an unsaved selection, so the update must warn and
                // leave the MyParts file unchanged.
                Harness.Row(form, "Fixtures").Checked = true;
                Func<string> caption = Harness.CloseMessageBox();
                Harness.ClickToolBar(form, "m_tbbUpdateTool");
                Assert.Equal("Warning", caption());
                Assert.Contains("Version=2024", File.ReadAllLines(m_harness.Library("MyParts")));

                Harness.Row(form, "Fixtures").Checked = false;
                Harness.ClickToolBar(form, "m_tbbUpdateTool");
                // With nothing checked, the update is expected to report through a box captioned
                // Content Center.
                caption = Harness.CloseMessageBox();
                Harness.ClickToolBar(form, "m_tbbUpdateTool");
                Assert.Equal("Content Center", caption());
            }, out res);
        }

        [Fact]
        public void TransferInDesktopContentModeWithoutTheAddInOnlyWarns()
        {
            string res;
            m_harness.Show(form =>
            {
                // The default access option is DesktopContent, so transfer is expected to warn
                // without adding the row or writing the file.
                Func<string> caption = Harness.CloseMessageBox();
                Harness.ClickToolBar(form, "m_tbbTransferLibs");
                Assert.Equal("Transfer Libraries", caption());
                Assert.Null(Harness.Row(form, "Legacy Molds"));
            }, out res);
            Assert.False(File.Exists(m_harness.Library("LegacyMolds")));
        }
    }
}
