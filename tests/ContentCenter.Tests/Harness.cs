/*
 * Sets up an isolated copy of the sample store and drives the configuration dialog from inside its
 * own message loop. The constructor copies the sample tree into a unique temporary folder and
 * points process-wide environment variables at it, and Dispose deletes the folder. Show opens the
 * dialog through ConfUIClient. Timer-based watchers find the forms it opens and run scripted
 * actions on the UI thread. Helpers locate controls by name and raise list and toolbar events
 * through reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Connectivity.Library.Client.ContentCenter.Browse;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ContentCenter.Tests
{
    /// <summary>
    /// A fresh copy of the sample store in a temporary folder, the settings pointing at it, and the
    /// configuration dialog opened through ConfUIClient as the host opens it.
    /// </summary>
    internal sealed class Harness : IDisposable
    {
        public const string Fasteners = "2f5a0c1e-7d3b-4c55-9a10-3e8b6f2d9c41";
        public const string MyParts = "8c7e4b2a-1f6d-4e93-b5a8-0d2c9e7f1a63";
        public const string Fixtures = "d4e6a8b0-3c5f-4a7d-9e1b-6f8a0c2e4b57";
        public const string StandardParts = "5b1d9e3f-6a24-4c7b-8e0f-2a9c4d6b7e18";

        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each instance gets its own folder
        /// name.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "cc-tests-" + Guid.NewGuid().ToString("N"));

        public Harness(string accessOption = "DesktopContent")
        {
            string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample");
            foreach (string file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories))
            {
                // The part of the path after the sample folder is appended to Root, so the copy
                // keeps the sample's folder layout.
                string target = Root + file.Substring(sample.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            Environment.SetEnvironmentVariable("CC_LIBRARY_STORE", Libraries);
            Environment.SetEnvironmentVariable("CC_ACCESS_OPTION", accessOption);
            Environment.SetEnvironmentVariable("CC_TRANSFER_SOURCE", Path.Combine(Root, "transfer"));
            Environment.SetEnvironmentVariable("CC_CIP_ENABLED", "1");
        }

        public string Libraries
        {
            get { return Path.Combine(Root, "libraries"); }
        }

        public string Library(string name)
        {
            return Path.Combine(Libraries, name + ".idcl");
        }

        /// <summary>
        /// Opens the dialog through ConfUIClient on the sample project, runs act on it once it is
        /// shown, and cancels it if act left it open.
        /// </summary>
        public bool Show(Action<ConfigureLibraryForm> act, out string res)
        {
            string project = Path.Combine(Root, "Sample.prj");
            string projectText = File.ReadAllText(project);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(projectText);

            ConfUIClient client = new ConfUIClient();
            client.Activate(new Inventor.Application());
            Exception error = null;
            // The watcher is armed before the blocking call, and its timer ticks from the message
            // loop that the dialog runs. A failure in act is stored instead of thrown so that it
            // cannot escape through the timer, and the dialog is closed so that the call can
            // return.
            WhenShown<ConfigureLibraryForm>(form =>
            {
                try { act(form); }
                catch (Exception ex) { error = ex; }
                if (form.Visible)
                    form.Close();
            });
            bool result = client.ShowConfigurationControl(project, projectText,
                doc.SelectSingleNode("//ContentCenterConfig").OuterXml,
                File.ReadAllText(Path.Combine(Root, "inherited.xml")), out res);
            // The stored failure is rethrown only after the dialog call returns, wrapped, so xUnit
            // reports it as a test failure.
            if (error != null)
                throw new Exception("The scripted actions failed.", error);
            return result;
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }

        /// <summary>Runs act on the first shown form that matches, from the UI thread.</summary>
        public static void WhenShown<T>(Action<T> act, Func<T, bool> match = null) where T : Form
        {
            // This is a Windows Forms timer, so its ticks run on the UI thread. It polls every 50
            // milliseconds until a visible form of type T passes match.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (match == null || match(f)));
                if (form == null)
                    return;
                // The timer is stopped and disposed before act runs. Otherwise a modal box opened
                // by act would keep the message loop turning, and later ticks would run act again
                // on the same form.
                timer.Stop();
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        /// <summary>Closes the next message box and hands its caption to the returned holder.</summary>
        public static Func<string> CloseMessageBox()
        {
            string caption = null;
            // Forms are matched by runtime type name. The caption is read before Close, while the
            // form still exists.
            WhenShown<Form>(box => { caption = box.Text; box.Close(); }, f => f.GetType().Name == "MessageBoxForm");
            // The returned function blocks, pumping messages, until the box has been seen, so it
            // must be armed before the action that shows the box.
            return () => { WaitUntil(() => caption != null); return caption; };
        }

        /// <summary>Pumps the UI until the condition holds; fails after ten seconds.</summary>
        public static void WaitUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            // The condition is checked before each pump, so one that already holds returns at
            // once. DoEvents lets timers and event handlers run while this thread waits.
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // The search is recursive, and Single throws when no control or several controls carry
            // the name.
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static ListView List(Form form)
        {
            return Find<ListView>(form, "listLibraries");
        }

        public static ListViewItem Row(Form form, string displayName)
        {
            // The second column holds the display name. A missing row gives null, and two rows
            // with the same name throw.
            return List(form).Items.Cast<ListViewItem>().SingleOrDefault(i => i.SubItems[1].Text == displayName);
        }

        public static void ClickToolBar(Form form, string button)
        {
            ToolStrip toolBar = Find<ToolStrip>(form, "m_toolBar");
            // OnItemClicked is protected, so it is invoked through reflection to fire the
            // toolbar's ItemClicked handlers as a real click would.
            Raise(toolBar, "OnItemClicked", new ToolStripItemClickedEventArgs(toolBar.Items[button]));
        }

        /// <summary>A mouse click on the row, as the list raises it.</summary>
        public static void ClickRow(Form form, string displayName)
        {
            ListViewItem item = Row(form, displayName);
            item.Selected = true;
            // The point sits 40 pixels right of and 2 pixels below the row's corner, which places
            // it inside the row's bounds.
            MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 1, item.Bounds.X + 40, item.Bounds.Y + 2, 0);
            // Both click and mouse-up are raised so that handlers on either event see the click.
            Raise(List(form), "OnMouseClick", args);
            Raise(List(form), "OnMouseUp", args);
        }

        public static void Raise(Control control, string method, EventArgs args)
        {
            // The lookup runs on the runtime type and also finds protected methods inherited from
            // base classes. Exceptions from the handler arrive wrapped in
            // TargetInvocationException.
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });
        }
    }
}
