// Part of the stubs/ replacement for the content server: the library store is one folder of this
// machine, each library one <name>.idcl file holding its record as Key=Value lines (Guid,
// DisplayName, ReadOnly, Version, Migrated, Standard). The settings are environment variables.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ContentCenter.Stubs
{
    internal static class LibraryStore
    {
        public const string Extension = ".idcl";

        /// <summary>The library version that the update tool brings older libraries up to.</summary>
        public const int CurrentVersion = 2025;

        public static string Setting(string name)
        {
            return Environment.GetEnvironmentVariable(name);
        }

        /// <summary>The store's folder, CC_LIBRARY_STORE; null when it is not set.</summary>
        public static string Folder
        {
            get { return Setting("CC_LIBRARY_STORE"); }
        }

        public static string ServerHost
        {
            get { return Setting("CC_SERVER_HOST") ?? "localhost"; }
        }

        public static string[] Files()
        {
            return Directory.GetFiles(Folder, "*" + Extension);
        }

        public static string PathOf(string name)
        {
            return Path.Combine(Folder, name + Extension);
        }

        /// <summary>The file of the library whose Guid is id, or null.</summary>
        public static string FindById(string id)
        {
            return Files().FirstOrDefault(f => string.Equals(Get(Read(f), "Guid"), id, StringComparison.OrdinalIgnoreCase));
        }

        public static Dictionary<string, string> Read(string file)
        {
            Dictionary<string, string> record = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(file))
            {
                int eq = line.IndexOf('=');
                if (eq > 0)
                    record[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            return record;
        }

        public static void Write(string file, Dictionary<string, string> record)
        {
            File.WriteAllLines(file, record.Select(p => p.Key + "=" + p.Value));
        }

        public static string Get(Dictionary<string, string> record, string key)
        {
            string value;
            return record.TryGetValue(key, out value) ? value : null;
        }

        public static bool Flag(Dictionary<string, string> record, string key)
        {
            bool value;
            return bool.TryParse(Get(record, key), out value) && value;
        }

        public static bool NeedsUpdate(Dictionary<string, string> record)
        {
            int version;
            int.TryParse(Get(record, "Version"), out version);
            return version < CurrentVersion;
        }
    }
}
