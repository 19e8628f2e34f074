/*
 * Wraps a Xamarin.Forms renderer as a RecyclerView holder and keeps the renderer, so the adapter
 * can rebind its element later.
 */
using AndroidX.RecyclerView.Widget;
using Xamarin.Forms.Platform.Android;

namespace Dralevik.Mobile.Droid.Adapters
{
    public class MyItemsViewHolder : RecyclerView.ViewHolder
    {
        public IVisualElementRenderer Renderer { get; }

        public MyItemsViewHolder(IVisualElementRenderer itemRenderer) : base(itemRenderer.View)
        {
            Renderer = itemRenderer;
        }
    }
}
