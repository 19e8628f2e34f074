// Stand-in for Plugin.Settings: each settings name is one XML file "<fileName>.xml" in the Settings folder
// under DRALEVIK_APP_DATA (read on each call; by default the per-user app-data folder), so values survive
// a new process. Values are stored as invariant text; one that does not read as the asked type gives the
// default.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings
{
    public class SettingsImplementation : ISettings
    {
        private const string DEFAULT_FILE_NAME = "default";

        private readonly object _sync = new object();
        private readonly Dictionary<string, (DateTime WrittenAt, Dictionary<string, string> Values)> _files =
            new Dictionary<string, (DateTime WrittenAt, Dictionary<string, string> Values)>();

        public static string Folder
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("DRALEVIK_APP_DATA");
                if (string.IsNullOrEmpty(root))
                {
                    string appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    root = Path.Combine(string.IsNullOrEmpty(appData) ? Path.GetTempPath() : appData, "Dralevik.Mobile");
                }

                return Path.Combine(root, "Settings");
            }
        }

        public string GetValueOrDefault(string key, string defaultValue, string fileName = null)
        {
            return TryGet(key, fileName, out string text) ? text : defaultValue;
        }

        public bool GetValueOrDefault(string key, bool defaultValue, string fileName = null)
        {
            return TryGet(key, fileName, out string text) && bool.TryParse(text, out bool value) ? value : defaultValue;
        }

        public int GetValueOrDefault(string key, int defaultValue, string fileName = null)
        {
            return TryGet(key, fileName, out string text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int value)
                ? value
                : defaultValue;
        }

        public long GetValueOrDefault(string key, long defaultValue, string fileName = null)
        {
            return TryGet(key, fileName, out string text) && long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long value)
                ? value
                : defaultValue;
        }

        public DateTime GetValueOrDefault(string key, DateTime defaultValue, string fileName = null)
        {
            return TryGet(key, fileName, out string text) && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime value)
                ? value
                : defaultValue;
        }

        public bool AddOrUpdateValue(string key, string value, string fileName = null) => Set(key, value, fileName);

        public bool AddOrUpdateValue(string key, bool value, string fileName = null) => Set(key, value.ToString(), fileName);

        public bool AddOrUpdateValue(string key, int value, string fileName = null) => Set(key, value.ToString(CultureInfo.InvariantCulture), fileName);

        public bool AddOrUpdateValue(string key, long value, string fileName = null) => Set(key, value.ToString(CultureInfo.InvariantCulture), fileName);

        public bool AddOrUpdateValue(string key, DateTime value, string fileName = null) => Set(key, value.ToString("o", CultureInfo.InvariantCulture), fileName);

        private bool TryGet(string key, string fileName, out string text)
        {
            lock (_sync)
            {
                text = null;
                return Load(PathOf(fileName)).TryGetValue(key, out text) && text != null;
            }
        }

        private bool Set(string key, string text, string fileName)
        {
            lock (_sync)
            {
                string path = PathOf(fileName);
                Dictionary<string, string> values = Load(path);

                // A null value removes the key, as the platform stores do.
                if (text == null)
                {
                    values.Remove(key);
                }
                else
                {
                    values[key] = text;
                }

                Directory.CreateDirectory(Path.GetDirectoryName(path));
                var document = new XDocument(new XElement("settings",
                    values.Select(pair => new XElement("value", new XAttribute("key", pair.Key), pair.Value))));
                string temporaryPath = path + ".tmp";
                using (XmlWriter writer = XmlWriter.Create(temporaryPath, new XmlWriterSettings { NewLineHandling = NewLineHandling.Entitize }))
                {
                    document.Save(writer);
                }

                File.Copy(temporaryPath, path, true);
                File.Delete(temporaryPath);
                _files[path] = (File.GetLastWriteTimeUtc(path), values);
                return true;
            }
        }

        private Dictionary<string, string> Load(string path)
        {
            // The file is read again whenever it changed since it was last read or written here.
            DateTime writtenAt = File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue;
            if (!_files.TryGetValue(path, out var file) || file.WrittenAt != writtenAt)
            {
                Dictionary<string, string> values = writtenAt == DateTime.MinValue
                    ? new Dictionary<string, string>()
                    : XDocument.Load(path).Root.Elements("value").ToDictionary(element => (string)element.Attribute("key"), element => element.Value);
                file = (writtenAt, values);
                _files[path] = file;
            }

            return file.Values;
        }

        private static string PathOf(string fileName)
        {
            string name = string.IsNullOrEmpty(fileName) ? DEFAULT_FILE_NAME : fileName;
            foreach (char invalid in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(invalid, '_');
            }

            return Path.Combine(Folder, name + ".xml");
        }
    }
}
