/*
 * Declares the bindable property that backs TagView's IsSmallView flag.
 */
using Dralevik.Mobile.Extensions;
using Xamarin.Forms;
using PancakeView = Dralevik.Mobile.Controls.PancakeView;

namespace Dralevik.Mobile.Views
{
    public partial class TagView : PancakeView
    {
        /// <summary>
        /// Registers IsSmallView as a bool on TagView, defaulting to false, with one-way binding.
        /// </summary>
        public static readonly BindableProperty IsSmallViewProperty = BindableExtensions.Create<bool, TagView>(nameof(IsSmallView), false, BindingMode.OneWay, null);
    }
}
