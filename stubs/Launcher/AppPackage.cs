// The launcher's view of the installed app, as Android's package manager has it from the manifest that
// Xamarin.Android's build writes from the app's [Application], [Activity] and [IntentFilter] attributes:
// which class is the application, which activity is the main launcher, and which activity an intent
// goes to. As the build merges the manifests of the Android libraries the app ships with, the
// activities those declare (e.g. the chat SDK's) are the package's too.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace Launcher
{
    internal sealed class AppPackage
    {
        private readonly List<Type> _activities;

        private AppPackage(Assembly assembly)
        {
            var types = assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract).ToList();

            ApplicationType = types.FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null)
                ?? typeof(Application);
            var libraries = assembly.GetReferencedAssemblies().Select(Assembly.Load)
                .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == typeof(Activity).Assembly.GetName().Name));
            _activities = types.Concat(libraries.SelectMany(a => a.GetTypes()))
                .Where(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>() != null).ToList();
            MainActivityType = types.Where(_activities.Contains).FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>().MainLauncher)
                ?? throw new InvalidOperationException(assembly.GetName().Name + " declares no activity with MainLauncher = true.");
        }

        /// <summary>The app's Application class (Android's own when the app declares none).</summary>
        public Type ApplicationType { get; }

        /// <summary>The activity the launcher's icon opens.</summary>
        public Type MainActivityType { get; }

        public static AppPackage Load(string assemblyName) => new AppPackage(Assembly.Load(new AssemblyName(assemblyName)));

        public LaunchMode LaunchModeOf(Type activityType) => activityType.GetCustomAttribute<ActivityAttribute>()?.LaunchMode ?? LaunchMode.Multiple;

        /// <summary>
        /// The app's activity an intent starts, or null: the one it names, else the one whose intent
        /// filter takes its action, data scheme and type; a MAIN intent naming none goes to the main launcher.
        /// </summary>
        public Type Resolve(Intent intent)
        {
            if (intent.Component != null)
            {
                return _activities.FirstOrDefault(t => t.FullName == intent.Component.ClassName);
            }

            if (intent.Action == Intent.ActionMain && intent.Data == null)
            {
                return MainActivityType;
            }

            return _activities.FirstOrDefault(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f => Matches(f, intent)));
        }

        private static bool Matches(IntentFilterAttribute filter, Intent intent)
        {
            if (intent.Action == null || filter.Actions?.Contains(intent.Action) != true)
            {
                return false;
            }

            var scheme = intent.Data?.Scheme;
            if (filter.DataScheme == null ? scheme != null : !string.Equals(filter.DataScheme, scheme, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return filter.DataMimeType == null ? intent.Type == null : MimeTypeMatches(filter.DataMimeType, intent.Type);
        }

        private static bool MimeTypeMatches(string pattern, string type)
        {
            if (type == null)
            {
                return false;
            }

            if (pattern == "*/*" || string.Equals(pattern, type, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return pattern.EndsWith("/*", StringComparison.Ordinal)
                && type.StartsWith(pattern.Substring(0, pattern.Length - 1), StringComparison.OrdinalIgnoreCase);
        }
    }
}
