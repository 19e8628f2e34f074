// Stand-in for Mono.Android's resources and package manager. The app's resources come from its own
// assembly, as an APK would give them: the ids from its Resource class, the manifest and the
// layouts from its embedded AndroidManifest.xml and res/layout/*.xml, images from res/drawable*/.
// A resource file (res/<type>/<name>.<ext>) that the Resource class doesn't name still has an id, as
// aapt gives every resource one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Views;

namespace Android.Content.Res
{
    internal static class AppPackage
    {
        private static Assembly _assembly;

        public static Assembly Assembly
        {
            get
            {
                if (_assembly == null)
                {
                    _assembly = AppDomain.CurrentDomain.GetAssemblies()
                        .FirstOrDefault(a => !a.IsDynamic && a.GetManifestResourceNames().Contains("AndroidManifest.xml"));
                }

                return _assembly;
            }
        }

        public static XDocument Manifest
        {
            get
            {
                var stream = Assembly?.GetManifestResourceStream("AndroidManifest.xml");
                return stream == null ? null : XDocument.Load(stream);
            }
        }

        public static Stream Open(string name) => Assembly?.GetManifestResourceStream(name);

        /// <summary>The resource files, in a fixed order: the ids the Resource class lacks are numbered by it.</summary>
        public static List<string> ResourceFiles => Names.Where(n => n.StartsWith("res/", StringComparison.Ordinal)).OrderBy(n => n, StringComparer.Ordinal).ToList();

        /// <summary>The type of a resource file: its folder, without qualifiers (res/drawable-hdpi/a.png is a drawable).</summary>
        public static string TypeOf(string file) => file.Split('/')[1].Split('-')[0];

        public static IEnumerable<string> Names => Assembly?.GetManifestResourceNames() ?? Enumerable.Empty<string>();

        public static Type ResourceClass(string type)
        {
            var nested = char.ToUpperInvariant(type[0]) + type.Substring(1);
            return Assembly?.GetTypes().FirstOrDefault(t => t.Name == nested && t.DeclaringType?.Name == "Resource");
        }
    }

    public sealed class Resources : Java.Lang.Object
    {
        private const string AndroidNamespace = "http://schemas.android.com/apk/res/android";
        private const int FILE_RESOURCE_IDS = 0x7F200000;

        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        /// <summary>The id of an app resource by name and type ("drawable", "raw", "layout", "id"), 0 when there is none.</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            // defPackage is ignored and name must be bare, so the "package:type/name" form that
            // Android accepts gives 0 here.
            var field = AppPackage.ResourceClass(defType)?.GetField(name, BindingFlags.Public | BindingFlags.Static);
            if (field != null)
            {
                return (int)field.GetValue(null);
            }

            var index = AppPackage.ResourceFiles.FindIndex(f => AppPackage.TypeOf(f) == defType && Path.GetFileNameWithoutExtension(f) == name);
            return index < 0 ? 0 : FILE_RESOURCE_IDS + index;
        }

        public Android.Graphics.Drawables.Drawable GetDrawable(int id)
        {
            var name = NameOf("drawable", id) ?? throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            var file = AppPackage.Names.FirstOrDefault(n => n.StartsWith("res/drawable", StringComparison.Ordinal) && Path.GetFileNameWithoutExtension(n) == name);
            using (var stream = file == null ? null : AppPackage.Open(file))
            {
                // Android inflates an XML drawable into the drawable it describes, but here it
                // becomes a BitmapDrawable with no bitmap. The first file under any res/drawable*
                // folder is used, where Android picks one by screen density.
                var bitmap = stream == null || file.EndsWith(".xml", StringComparison.Ordinal) ? null : Android.Graphics.BitmapFactory.DecodeStream(stream);
                return new Android.Graphics.Drawables.BitmapDrawable(bitmap);
            }
        }

        internal static string NameOf(string type, int id)
        {
            var name = AppPackage.ResourceClass(type)?.GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == id)?.Name;
            var files = AppPackage.ResourceFiles;
            var index = id - FILE_RESOURCE_IDS;
            if (name == null && index >= 0 && index < files.Count && AppPackage.TypeOf(files[index]) == type)
            {
                name = Path.GetFileNameWithoutExtension(files[index]);
            }

            return name;
        }

        /// <summary>Builds the views of a layout resource from its XML: each element becomes the widget it names.</summary>
        internal static View CreateLayout(Context context, int id)
        {
            var name = NameOf("layout", id) ?? throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            using (var stream = AppPackage.Open("res/layout/" + name + ".xml") ?? throw new NotFoundException("layout/" + name))
            {
                return CreateView(context, XDocument.Load(stream).Root);
            }
        }

        private static View CreateView(Context context, XElement element)
        {
            View view;
            switch (element.Name.LocalName)
            {
                case "FrameLayout":
                // RelativeLayout is built as a FrameLayout, so its relative positioning has no
                // effect here. Tags other than these throw, where Android inflates any View class.
                case "RelativeLayout":
                    view = new Android.Widget.FrameLayout(context);
                    break;
                case "LinearLayout":
                    view = new Android.Widget.LinearLayout(context);
                    break;
                case "VideoView":
                    view = new Android.Widget.VideoView(context);
                    break;
                case "ProgressBar":
                    view = new Android.Widget.ProgressBar(context);
                    break;
                case "TextView":
                    // The text is taken as written, so a reference such as @string/name is not
                    // resolved as Android would resolve it.
                    view = new Android.Widget.TextView(context) { Text = (string)element.Attribute(XName.Get("text", AndroidNamespace)) };
                    break;
                case "ImageView":
                    view = new Android.Widget.ImageView(context);
                    break;
                default:
                    throw new InflateException("Binary XML file: Error inflating class " + element.Name.LocalName);
            }

            var idText = (string)element.Attribute(XName.Get("id", AndroidNamespace));
            if (idText != null)
            {
                var idName = idText.Substring(idText.IndexOf('/') + 1);
                var idField = AppPackage.ResourceClass("id")?.GetField(idName, BindingFlags.Public | BindingFlags.Static);
                // An id name that the Resource.Id class lacks gives -1 here, whereas aapt creates
                // an id for every @+id.
                view.Id = idField == null ? -1 : (int)idField.GetValue(null);
            }

            view.LayoutParameters = new ViewGroup.LayoutParams(Size(element, "layout_width"), Size(element, "layout_height"));
            if (view is ViewGroup group)
            {
                foreach (var child in element.Elements())
                {
                    var childView = CreateView(context, child);
                    group.AddView(childView, childView.LayoutParameters);
                }
            }

            return view;
        }

        private static int Size(XElement element, string attribute)
        {
            var value = (string)element.Attribute(XName.Get(attribute, AndroidNamespace));
            switch (value)
            {
                case "match_parent":
                case "fill_parent":
                // A missing width or height counts as match_parent here; Android throws when a
                // layout gives none.
                case null:
                    return ViewGroup.LayoutParams.MatchParent;
                case "wrap_content":
                    return ViewGroup.LayoutParams.WrapContent;
                default:
                    // Any unit is dropped and the number is taken as dp, so px and sp values are
                    // scaled too. The product is truncated, so 10dp gives (int)27.5 = 27 here,
                    // where Android rounds to 28.
                    var dp = float.Parse(new string(value.TakeWhile(c => char.IsDigit(c) || c == '.').ToArray()), System.Globalization.CultureInfo.InvariantCulture);
                    return (int)(dp * Android.Util.DisplayMetrics.ScreenDensity);
            }
        }

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }

    public sealed class AssetManager : Java.Lang.Object
    {
        /// <summary>Opens an asset of the app (embedded as Assets/&lt;name&gt;).</summary>
        public Stream Open(string fileName)
        {
            return AppPackage.Open("Assets/" + fileName) ?? throw new Java.IO.FileNotFoundException(fileName);
        }
    }
}

namespace Android.Views
{
    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message)
        {
        }
    }
}

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        private const string AndroidNamespace = "http://schemas.android.com/apk/res/android";

        private readonly string _packageName;

        internal PackageManager(string packageName)
        {
            _packageName = packageName;
        }

        /// <summary>This app's package info, read from its manifest; other packages aren't installed here.</summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != _packageName)
            {
                throw new NameNotFoundException(packageName);
            }

            var manifest = Android.Content.Res.AppPackage.Manifest?.Root;
            var versionCode = (string)manifest?.Attribute(XName.Get("versionCode", AndroidNamespace));
            // The flags are ignored, so RequestedPermissions is always filled, while Android fills
            // it only when GET_PERMISSIONS is asked for.
            return new PackageInfo
            {
                PackageName = packageName,
                VersionName = (string)manifest?.Attribute(XName.Get("versionName", AndroidNamespace)),
                LongVersionCode = versionCode == null ? 0 : long.Parse(versionCode, System.Globalization.CultureInfo.InvariantCulture),
                ApplicationInfo = new ApplicationInfo { DataDir = Context.DataDir, PackageName = packageName },
                RequestedPermissions = manifest?.Elements("uses-permission").Select(p => (string)p.Attribute(XName.Get("name", AndroidNamespace))).ToArray() ?? new string[0],
            };
        }

        public Intent GetLaunchIntentForPackage(string packageName)
        {
            // The manifest isn't read here, and the intent carries only the package, without the
            // launcher category and component that Android sets.
            return packageName == _packageName ? new Intent(Intent.ActionMain).SetPackage(packageName) : null;
        }

        /// <summary>The activities that can handle an intent; no other app is installed, so none but this app's own.</summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            var result = new List<ResolveInfo>();
            var scheme = intent.Data?.Scheme;
            var manifest = Android.Content.Res.AppPackage.Manifest?.Root;
            if (manifest == null || scheme == null)
            {
                return result;
            }

            foreach (var activity in manifest.Descendants("activity"))
            {
                // Only the action and the data scheme are matched. Categories, hosts and MIME
                // types go unchecked, and an intent without data matches nothing.
                var handles = activity.Elements("intent-filter").Any(f =>
                    f.Elements("action").Any(a => (string)a.Attribute(XName.Get("name", AndroidNamespace)) == intent.Action)
                    && f.Elements("data").Any(d => (string)d.Attribute(XName.Get("scheme", AndroidNamespace)) == scheme));
                if (handles)
                {
                    // The name is kept as the manifest writes it, so ".Foo" stays relative, where
                    // Android gives the full class name.
                    result.Add(new ResolveInfo { ActivityInfo = new ActivityInfo { PackageName = _packageName, Name = (string)activity.Attribute(XName.Get("name", AndroidNamespace)) } });
                }
            }

            return result;
        }

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name)
            {
            }
        }
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }

        public string VersionName { get; internal set; }

        public long LongVersionCode { get; internal set; }

        public int VersionCode => (int)LongVersionCode;

        public string[] RequestedPermissions { get; internal set; }

        public ApplicationInfo ApplicationInfo { get; internal set; }
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }

        public string DataDir { get; internal set; }
    }

    public class ResolveInfo : Java.Lang.Object
    {
        public ActivityInfo ActivityInfo { get; internal set; }
    }

    public class ActivityInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }

        public string Name { get; internal set; }
    }

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1,
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024,
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
    }
}
