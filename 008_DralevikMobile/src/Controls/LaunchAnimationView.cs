using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Full-screen splash container that holds the launch animation and the icon over it; the
    /// start page finds it among its layout's children by this type.
    /// </summary>
    public class LaunchAnimationView : AbsoluteLayout
    {
    }
}
