using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// List view that reuses its cells for new items instead of creating a cell per item.
    /// </summary>
    public class RecycleListView : ListView
    {
        public RecycleListView() : base(ListViewCachingStrategy.RecycleElement)
        {
        }
    }
}
