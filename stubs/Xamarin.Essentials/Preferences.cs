// Stand-in for Xamarin.Essentials: preferences as text values, one XML file "<sharedName>.xml" per shared
// name in the Essentials folder under DRALEVIK_APP_DATA (read on each call; by default the per-user
// app-data folder), so they survive a new process. Used by VersionTracking.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Strings only; the public Preferences also has typed overloads, ContainsKey, Remove and
    /// Clear.
    /// </summary>
    internal static class Preferences
    {
        private static readonly object Sync = new object();

        internal static string Folder
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("DRALEVIK_APP_DATA");
                if (string.IsNullOrEmpty(root))
                {
                    string appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    root = Path.Combine(string.IsNullOrEmpty(appData) ? Path.GetTempPath() : appData, "Dralevik.Mobile");
                }

                return Path.Combine(root, "Essentials");
            }
        }

        internal static string Get(string key, string defaultValue, string sharedName)
        {
            lock (Sync)
            {
                XElement value = Load(sharedName).Root.Elements("value").FirstOrDefault(element => (string)element.Attribute("key") == key);
                return value == null ? defaultValue : value.Value;
            }
        }

        internal static void Set(string key, string value, string sharedName)
        {
            lock (Sync)
            {
                XDocument document = Load(sharedName);
                document.Root.Elements("value").Where(element => (string)element.Attribute("key") == key).Remove();
                // A null value is kept as empty text, so Get returns empty; Xamarin.Essentials
                // removes the key, so Get returns the default.
                document.Root.Add(new XElement("value", new XAttribute("key", key), value));

                string path = PathOf(sharedName);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                document.Save(path + ".tmp");
                File.Copy(path + ".tmp", path, true);
                File.Delete(path + ".tmp");
            }
        }

        private static XDocument Load(string sharedName)
        {
            string path = PathOf(sharedName);
            return File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("preferences"));
        }

        private static string PathOf(string sharedName)
        {
            string name = sharedName;
            foreach (char invalid in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(invalid, '_');
            }

            return Path.Combine(Folder, name + ".xml");
        }
    }
}
