/*
 * Builds the item templates for the retailer page's lists, one factory method per item kind. Each
 * returns a DataTemplate whose lambda creates a fresh view for every rendered item, making that
 * item the view's binding context. Command bindings point back at the page, so item views invoke
 * page-level commands.
 */
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Views;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages {
    public partial class RetailerInfoPage : BaseContentPage
    {
        private DataTemplate CreateCouponTemplate()
        {
            return new DataTemplate(() => new ContentView
            {
                Padding = new Thickness(10, 10, 10, 25),
                Content = new CouponView { WidthRequest = 280 }
            });
        }

        private DataTemplate CreateTextAdvertisementTemplate()
        {
            return new DataTemplate(() => new ContentView
            {
                Padding = new Thickness(10, 10, 10, 25),
                Content = new TextAdvertisementView { WidthRequest = 280 }
            });
        }

        private DataTemplate CreateCashbackRetailerTemplate()
        {
            return new DataTemplate(() =>
            {
                var retailerView = new CashbackRetailerView { WidthRequest = 255 };
                // With the page as source, the path reads the page's BindingContext rather than
                // the retailer item's.
                retailerView.SetBinding(CashbackRetailerView.CashbackClickedCommandProperty,
                    new Binding("BindingContext.CashbackClickedCommand", source: this));
                retailerView.SetBinding(CashbackRetailerView.SelectCommandProperty,
                    new Binding("BindingContext.OpenRetailerCommand", source: this));

                // Other platforms keep the default margin; Android differs from iOS only by a
                // 2-unit right margin.
                if (Device.RuntimePlatform == Device.Android)
                    retailerView.Margin = new Thickness(20, 0, 2, 5);
                else if (Device.RuntimePlatform == Device.iOS)
                    retailerView.Margin = new Thickness(20, 0, 0, 5);

                // Same padding wrapper as the coupon and text templates, leaving 25 units below
                // each item.
                return new ContentView
                {
                    Padding = new Thickness(10, 10, 10, 25),
                    Content = retailerView
                };
            });
        }

        private DataTemplate CreateQuestionTemplate()
        {
            return new DataTemplate(() =>
            {
                var questionView = new QuestionView();
                // These bindings have no source, so Answer, MobileLink and Question resolve
                // against the question item itself.
                questionView.SetBinding(QuestionView.AnswerTextProperty, new Binding("Answer"));
                questionView.SetBinding(QuestionView.LinkProperty, new Binding("MobileLink"));
                questionView.SetBinding(QuestionView.LinkCommandProperty,
                    new Binding("BindingContext.OpenLinkCommand", source: this));
                // The handler is attached to every view this template creates.
                questionView.QuestionTapped += OnQuestionTapped;
                questionView.SetBinding(QuestionView.QuestionTextProperty, new Binding("Question"));
                return questionView;
            });
        }
    }
}
