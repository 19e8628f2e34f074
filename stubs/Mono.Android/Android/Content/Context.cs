// Stand-in for Mono.Android's Android.Content: contexts, intents and shared preferences. Intents and
// preferences hold their values (preferences are kept in a file under the app's data folder);
// starting another app's activity does nothing, as no other app runs here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string WindowService = "window";
        public const string KeyguardService = "keyguard";
        public const string NotificationService = "notification";
        public const string InputMethodService = "input_method";

        private static readonly Dictionary<string, object> _services = new Dictionary<string, object>();
        private static Resources _resources;
        private static AssetManager _assets;
        private static PackageManager _packageManager;

        protected Context()
        {
        }

        protected Context(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        /// <summary>The package name the manifest declares.</summary>
        public virtual string PackageName => Android.App.Application.DefaultPackageName;

        public virtual Context ApplicationContext => (Context)Android.App.Application.Context ?? this;

        public virtual Resources Resources => _resources ?? (_resources = new Resources());

        public virtual AssetManager Assets => _assets ?? (_assets = new AssetManager());

        public virtual PackageManager PackageManager => _packageManager ?? (_packageManager = new PackageManager(PackageName));

        public virtual ApplicationInfo ApplicationInfo => PackageManager.GetPackageInfo(PackageName, 0).ApplicationInfo;

        public virtual ContentResolver ContentResolver { get; } = new ContentResolver();

        public virtual Java.IO.File FilesDir => DataFolder("files");

        public virtual Java.IO.File CacheDir => DataFolder("cache");

        public virtual Java.Util.Concurrent.IExecutor MainExecutor { get; } = new MainThreadExecutor();

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            lock (_services)
            {
                if (!_services.TryGetValue(name, out var service))
                {
                    service = CreateSystemService(name);
                    _services[name] = service;
                }

                return (Java.Lang.Object)service;
            }
        }

        public virtual void StartActivity(Intent intent)
        {
            // The intent is not checked: ActivityNotFoundException is never thrown here, nor the
            // AndroidRuntimeException that Android raises when a non-activity context starts an
            // activity without NewTask.
            Android.App.Instrumentation.RecordStartedActivity(this, intent);
        }

        /// <summary>The framework colours the app refers to (android.R.color); transparent is the only one used.</summary>
        public int GetColor(int id) => id == Android.Resource.Color.Transparent ? 0 : throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);

        internal static string DataDir
        {
            get
            {
                var root = System.Environment.GetEnvironmentVariable("ANDROID_DATA");
                if (string.IsNullOrEmpty(root))
                {
                    var local = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
                    root = Path.Combine(string.IsNullOrEmpty(local) ? Path.GetTempPath() : local, "android-data");
                }

                var dir = Path.Combine(root, Android.App.Application.DefaultPackageName);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        private static Java.IO.File DataFolder(string name)
        {
            var dir = Path.Combine(DataDir, name);
            Directory.CreateDirectory(dir);
            return new Java.IO.File(dir);
        }

        private static object CreateSystemService(string name)
        {
            switch (name)
            {
                case WindowService:
                    return new Android.Views.WindowManager();
                case KeyguardService:
                    return new Android.App.KeyguardManager();
                case NotificationService:
                    return Android.App.NotificationManager.Instance;
                case InputMethodService:
                    return new Android.Views.InputMethods.InputMethodManager();
                default:
                    return null;
            }
        }

        private sealed class MainThreadExecutor : Java.Lang.Object, Java.Util.Concurrent.IExecutor
        {
            public void Execute(Java.Lang.IRunnable command) => new Handler(Looper.MainLooper).Post(command);
        }
    }

    public abstract class ContextWrapper : Context
    {
        protected ContextWrapper()
        {
        }

        protected ContextWrapper(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        /// <summary>
        /// Returns the wrapper itself, where Android's ContextWrapper returns the context it wraps,
        /// set through attachBaseContext.
        /// </summary>
        public virtual Context BaseContext => this;
    }

    public enum FileCreationMode
    {
        Private = 0,
    }

    public sealed class ContentResolver : Java.Lang.Object
    {
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls)
        {
            PackageName = pkg;
            ClassName = cls;
        }

        public ComponentName(Context context, Type cls)
        {
            PackageName = context.PackageName;
            ClassName = cls.FullName;
        }

        public string PackageName { get; }

        public string ClassName { get; }
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
        SingleTop = 0x20000000,
    }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraText = "android.intent.extra.TEXT";

        private Bundle _extras;

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            Component = new ComponentName(packageContext, type);
        }

        public Intent(Intent other)
        {
            Action = other.Action;
            Data = other.Data;
            Type = other.Type;
            Flags = other.Flags;
            Package = other.Package;
            Component = other.Component;
            _extras = other._extras == null ? null : new Bundle(other._extras);
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string DataString => Data?.ToString();

        public string Type { get; private set; }

        public string Package { get; private set; }

        public ComponentName Component { get; private set; }

        public ActivityFlags Flags { get; set; }

        public Bundle Extras => _extras == null ? null : new Bundle(_extras);

        public Java.Lang.Object Clone() => new Intent(this);

        public string GetStringExtra(string name) => _extras?.GetString(name);


        public void RemoveExtra(string name) => _extras?.Remove(name);

        public Intent PutExtra(string name, string value)
        {
            Extras0.PutString(name, value);
            return this;
        }

        public Intent PutExtra(string name, IParcelable[] value)
        {
            Extras0.PutParcelableArray(name, value);
            return this;
        }

        public Intent PutExtra(string name, IParcelable value)
        {
            Extras0.PutParcelable(name, value);
            return this;
        }



        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }


        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetPackage(string packageName)
        {
            Package = packageName;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent SetComponent(ComponentName component)
        {
            Component = component;
            return this;
        }


        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent("android.intent.action.CHOOSER");
            chooser.Extras0.PutParcelable("android.intent.extra.INTENT", target);
            chooser.Extras0.PutString("android.intent.extra.TITLE", title);
            return chooser;
        }

        public static Intent CreateChooser(Intent target, Java.Lang.ICharSequence title) => CreateChooser(target, title?.ToString());

        private Bundle Extras0 => _extras ?? (_extras = new Bundle());

        public override string ToString() => "Intent { act=" + Action + (Data == null ? string.Empty : " dat=" + Data) + " }";
    }

    public interface IParcelable : Android.Runtime.IJavaObject
    {
    }

    public interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        string GetString(string key, string defValue);

        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutString(string key, string value);

        ISharedPreferencesEditor Remove(string key);

        void Apply();
    }

    /// <summary>
    /// One preferences file: string values live in memory and are written to
    /// &lt;data&gt;/shared_prefs/&lt;name&gt;.prefs on Apply, one "key value" line each.
    /// </summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private static readonly Dictionary<string, SharedPreferences> _open = new Dictionary<string, SharedPreferences>();

        private readonly string _path;
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        private SharedPreferences(string path)
        {
            _path = path;
            if (File.Exists(path))
            {
                foreach (var line in File.ReadAllLines(path))
                {
                    var parts = line.Split('\t');
                    if (parts.Length == 2)
                    {
                        _values[Unescape(parts[0])] = Unescape(parts[1]);
                    }
                }
            }
        }

        public static SharedPreferences Open(string name)
        {
            lock (_open)
            {
                if (!_open.TryGetValue(name, out var preferences))
                {
                    var dir = Path.Combine(Context.DataDir, "shared_prefs");
                    Directory.CreateDirectory(dir);
                    // Values are kept as tab-separated text in a .prefs file, where Android writes
                    // an XML file named after the preferences.
                    preferences = new SharedPreferences(Path.Combine(dir, name + ".prefs"));
                    _open[name] = preferences;
                }

                return preferences;
            }
        }

        public string GetString(string key, string defValue)
        {
            lock (_values)
            {
                return _values.TryGetValue(key, out var value) ? value : defValue;
            }
        }

        public ISharedPreferencesEditor Edit() => new Editor(this);

        private void Save(Dictionary<string, string> changes, ICollection<string> removals)
        {
            lock (_values)
            {
                foreach (var key in removals)
                {
                    _values.Remove(key);
                }

                foreach (var change in changes)
                {
                    _values[change.Key] = change.Value;
                }

                File.WriteAllLines(_path, _values.Select(v => Escape(v.Key) + "\t" + Escape(v.Value)));
            }
        }

        private static string Escape(string text) => text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        private static string Unescape(string text)
        {
            var builder = new System.Text.StringBuilder(text.Length);
            for (var i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    i++;
                    builder.Append(text[i] == 't' ? '\t' : text[i] == 'n' ? '\n' : text[i] == 'r' ? '\r' : text[i]);
                }
                else
                {
                    builder.Append(text[i]);
                }
            }

            return builder.ToString();
        }

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences _owner;
            private readonly Dictionary<string, string> _changes = new Dictionary<string, string>();
            private readonly HashSet<string> _removals = new HashSet<string>();

            public Editor(SharedPreferences owner)
            {
                _owner = owner;
            }

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                if (value == null)
                {
                    return Remove(key);
                }

                _removals.Remove(key);
                _changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor Remove(string key)
            {
                _changes.Remove(key);
                _removals.Add(key);
                return this;
            }

            /// <summary>
            /// The file is written before Apply returns, while Android's Apply updates memory at
            /// once and writes to disk in the background.
            /// </summary>
            public void Apply() => _owner.Save(_changes, _removals);
        }
    }

    public interface IDialogInterface : Android.Runtime.IJavaObject
    {
        void Dismiss();

        void Cancel();
    }

    public interface IDialogInterfaceOnClickListener : Android.Runtime.IJavaObject
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException()
        {
        }

        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }
}
