// Stand-in for Mono.Android types that the Android head only names in using directives.
namespace Android.Graphics
{
    public class Canvas : Java.Lang.Object
    {
    }
}

namespace Android.Graphics.Drawables
{
    public class ShapeDrawable : Drawable
    {
    }
}

namespace Android.OS
{
    public class Environment : Java.Lang.Object
    {
    }
}

namespace Android.Text
{
    public static class TextUtils
    {
    }
}
