using System;
using System.IO;
using System.Xml;
using Connectivity.Library.Client.ContentCenter.Browse;

namespace ConfigureHost
{
    /// <summary>
    /// Does the host's part: opens the configuration dialog for a project file and an inherited
    /// configuration, then prints what the dialog returned.
    /// Usage: ConfigureHost.exe PROJECT_FILE INHERITED_CONFIG_FILE
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: ConfigureHost.exe PROJECT_FILE INHERITED_CONFIG_FILE");
                return 2;
            }
            string projectText = File.ReadAllText(args[0]);
            XmlDocument project = new XmlDocument();
            project.LoadXml(projectText);
            string configXml = project.SelectSingleNode("//ContentCenterConfig").OuterXml;
            string inheritedXml = File.ReadAllText(args[1]);

            ConfUIClient client = new ConfUIClient();
            client.Activate(new Inventor.Application());
            string res;
            bool changed = client.ShowConfigurationControl(args[0], projectText, configXml, inheritedXml, out res);
            Console.WriteLine(changed);
            Console.WriteLine(res);
            return 0;
        }
    }
}
