// Stand-in for Microsoft.AppCenter: there is no App Center service here. Start starts the given services
// (Analytics, Crashes) once each; their logs are appended, with the user id, to logs.txt in the AppCenter
// folder under DRALEVIK_APP_DATA (by default the per-user app-data folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        private static readonly object Sync = new object();
        private static readonly HashSet<Type> StartedServices = new HashSet<Type>();

        internal static string UserId { get; private set; }

        internal static string StorageFolder
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("DRALEVIK_APP_DATA");
                if (string.IsNullOrEmpty(root))
                {
                    string appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    root = Path.Combine(string.IsNullOrEmpty(appData) ? Path.GetTempPath() : appData, "Dralevik.Mobile");
                }

                string folder = Path.Combine(root, "AppCenter");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static void Start(string appSecret, params Type[] services)
        {
            if (string.IsNullOrEmpty(appSecret))
            {
                throw new ArgumentException("An app secret is required.", nameof(appSecret));
            }

            foreach (Type service in services)
            {
                lock (Sync)
                {
                    if (!StartedServices.Add(service))
                    {
                        continue;
                    }
                }

                service.GetMethod("OnStarted", BindingFlags.Static | BindingFlags.NonPublic)?.Invoke(null, null);
            }
        }

        public static void SetUserId(string userId)
        {
            UserId = userId;
        }

        internal static bool IsStarted(Type service)
        {
            lock (Sync)
            {
                return StartedServices.Contains(service);
            }
        }

        internal static void WriteLog(string kind, string text)
        {
            string line = $"{DateTime.UtcNow:o}\t{kind}\t{UserId}\t{text.Replace("\r", " ").Replace("\n", " ")}{Environment.NewLine}";
            lock (Sync)
            {
                // Logs stay in this file and are never sent, unlike the real SDK, which uploads
                // them to App Center.
                File.AppendAllText(Path.Combine(StorageFolder, "logs.txt"), line);
            }
        }
    }
}
