/*
 * Shows a ReviewOrderFormView as this page's content, binds its BindingContext to this view's
 * Context property, and passes each orientation change on to it after the base handling.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages.Native.TormeTor
{
    [ScreenName("order_review")]
    public partial class ReviewOrderView : BaseNativeView
    {
        ReviewOrderFormView ReviewOrderFormView { get; set; }

        public ReviewOrderView()
        {
            InitializeComponent();

            // The form takes this view's Resources, so it has to be created after
            // InitializeComponent loads them.
            Content = ReviewOrderFormView = new ReviewOrderFormView(Resources);
            ReviewOrderFormView.SetBinding(BindingContextProperty, new Binding("Context"));
        }


        public override void PrepareViewForPortraitOrientation()
        {
            base.PrepareViewForPortraitOrientation();
            ReviewOrderFormView.SetViewForPortraitOrientation(ScreenSize, IsXFamily);
        }

        public override void PrepareViewForLandscapeOrientation()
        {
            base.PrepareViewForLandscapeOrientation();
            // Unlike portrait, landscape layout needs only IsXFamily, not ScreenSize.
            ReviewOrderFormView.SetViewForLandscapeOrientation(IsXFamily);
        }
    }
}
