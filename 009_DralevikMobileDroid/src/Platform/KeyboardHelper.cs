/*
 * Hides the soft keyboard in the active activity. That is ExtensionActivity when the device info
 * service reports an extension, and MainActivity otherwise. Afterwards it clears focus from the
 * window's decor view.
 */
using Android.App;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Services;

namespace Dralevik.Mobile.Droid.Platform
{
    public class KeyboardHelper : IKeyboardHelper 
    {
        public void HideKeyboard()
        {
            var deviceInfoService = DependencyService.Container.Resolve<IDeviceInfoService>();
            Activity activity = deviceInfoService.IsExtension()
                ? (Activity)ExtensionActivity.Instance
                : MainActivity.Instance;

            if (activity.GetSystemService(Android.Content.Context.InputMethodService) is Android.Views.InputMethods.InputMethodManager manager)
            {
                // When no view has focus, the token passed on is null.
                var token = activity.CurrentFocus?.WindowToken;
                manager.HideSoftInputFromWindow(token, Android.Views.InputMethods.HideSoftInputFlags.None);

                activity.Window.DecorView.ClearFocus();
            }
        }        
    }
}
