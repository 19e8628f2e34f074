/*
 * Sizes two main question views from the screen width, and on each tap calls
 * ChangeQuestionViewState on the previously tapped question, remembers the new one and scrolls it
 * into view. The field _previousQuestionView holds that remembered question between taps.
 */
using System;
using System.Threading.Tasks;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Services;

namespace Dralevik.Mobile.Pages
{
    [ScreenName("how_it_works")]
    public partial class HowItWorksPage : BaseContentPage
    {
        private const double MAIN_QUESTION_WIDTH_COEFFICIENT = 0.76;
        private const int MAIN_LAYOUT_PADDING = 20;

        private QuestionView _previousQuestionView;

        public HowItWorksPage()
            : base(RuntimeContext.Application, SaveAreaType.JustTop)
        {
            InitializeComponent();

            var screenSize = DependencyService.Container.Resolve<IDeviceInfoService>().GetScreenSize();
            // Both views get 76% of the screen width minus 20 units of padding per side; a
            // 400-wide screen gives 0.76 * (400 - 40) = 273.6.
            FirstMainQuestion.WidthRequest = SecondMainQuestion.WidthRequest = MAIN_QUESTION_WIDTH_COEFFICIENT * (screenSize.Width - MAIN_LAYOUT_PADDING * 2);
        }

        private async void OnQuestionTapped(object sender, EventArgs e)
        {
            TrackClickEvent("toggle", "faq");

            // A tap on the remembered view, or a sender that is not a QuestionView, takes the else
            // branch and clears the remembered view.
            if (sender is QuestionView questionView && !ReferenceEquals(_previousQuestionView, questionView))
            {
                _previousQuestionView?.ChangeQuestionViewState();
                _previousQuestionView = questionView;

                await Task.Delay(100);
                await MainScoll.ScrollToAsync(questionView, Xamarin.Forms.ScrollToPosition.MakeVisible, true);
            }
            else
                _previousQuestionView = null;
        }
    }
}
