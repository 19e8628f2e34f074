using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// List view whose caching strategy depends on the platform: cells are reused on Android and
    /// kept per item on iOS, where the grouped notification cells change their height.
    /// </summary>
    public class MixedStrategyListView : ListView
    {
        public MixedStrategyListView() : base(Device.RuntimePlatform == Device.Android ? ListViewCachingStrategy.RecycleElement : ListViewCachingStrategy.RetainElement)
        {
        }
    }
}
