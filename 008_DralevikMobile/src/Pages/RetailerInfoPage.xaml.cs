/*
 * Sets up a retailer details page whose offer list, related-retailer list and question layout take
 * their item templates from this page's factory methods. Question taps share one field holding the
 * last tapped QuestionView: a new tap calls ChangeQuestionViewState on the previous one, records
 * the new one and scrolls it into view.
 */
using System;
using System.Threading.Tasks;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.TemplateSelectors;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages
{
    [ScreenName("designated_store")]
    public partial class RetailerInfoPage : BaseContentPage
    {
        #region Fields

        private QuestionView _previousQuestionView;

        #endregion


        #region Constructor

        public RetailerInfoPage() : base(RuntimeContext.Application, SaveAreaType.JustTop)
        {
            InitializeComponent();

            // The item layouts come from the template factories of this page.
            OffersCollection.ItemTemplate = new CouponTemplateSelector
            {
                CouponTemplate = CreateCouponTemplate(),
                AdvertisementTemplate = CreateTextAdvertisementTemplate()
            };
            RelatedRetailersCollection.ItemTemplate = CreateCashbackRetailerTemplate();
            BindableLayout.SetItemTemplate(QuestionsLayout, CreateQuestionTemplate());

            MainSrcoll.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
            
            var safeArea = Services.DependencyService.Container.Resolve<IDeviceInfoService>().GetSafeArea();

            var bottom = safeArea.Bottom;
            
            // The bottom padding is the device safe-area inset plus 15, so an inset of 34 gives
            // 49.
            DeviceExtensions.OnDevice(default(Thickness), (MainSrcoll.Padding = new Thickness(0, 0, 0, bottom + 15)));

        }

        #endregion


        #region Methods

        private async void OnQuestionTapped(object sender, EventArgs e)
        {
            // A repeat tap on the same view, or a sender that is not a QuestionView, goes to the
            // else branch.
            if (sender is QuestionView questionView && _previousQuestionView != questionView)
            {
                // The question text is sent with the click event as its "text" entry.
                TrackClickEvent("question", "faq", new System.Collections.Generic.Dictionary<string, string> { { "text", questionView.QuestionText } }, null);

                _previousQuestionView?.ChangeQuestionViewState();
                _previousQuestionView = questionView;

                await Task.Delay(100);

                await MainSrcoll.ScrollToAsync(questionView, ScrollToPosition.MakeVisible, true);
            }
            else
            {
                // With the field cleared, the next tap on any question, this one included, counts
                // as new and has no previous view to call ChangeQuestionViewState on.
                _previousQuestionView = null;
            }
        }

        #endregion
    }
}
