using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.Native
{
    /// <summary>
    /// Page laid over the host screen by the native dialog presenter; it has no navigation bar
    /// and a see-through background, so only its own content covers the host.
    /// </summary>
    public class BaseNativeContentPage : ContentPage
    {
        public BaseNativeContentPage()
        {
            BackgroundColor = Color.Transparent;
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
