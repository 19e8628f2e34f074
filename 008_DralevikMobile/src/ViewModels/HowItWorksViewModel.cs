/*
 * Shows a cashback FAQ list taken from a feature configuration, plus commands that open the
 * policy, open links and switch to the stores tab. InitializeAsync stores the full question list
 * and publishes only a short preview into Questions. LoadMoreQuestionsCommand later appends the
 * rest and hides the load-more button. Services are looked up from the app container each time a
 * property is read, and each command is built once on first access.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.ConfigurationFeatures;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels
{
    public class HowItWorksViewModel : BasePageViewModel
    {
        /// <summary>
        /// Each read resolves the service from the container again instead of keeping it in a
        /// field.
        /// </summary>
        private TabbedPageHelper TabbedPageHelper => DependencyService.Container.Resolve<TabbedPageHelper>();

        private WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();

        private FeaturesConfigurationService FeaturesConfigurationService => DependencyService.Container.Resolve<FeaturesConfigurationService>();
        
        private ICommand _readFullPolicyCommand;
        private ICommand _openLinkCommand;
        private ICommand _goToShopsCommand;
        private ICommand _loadMoreQuestionsCommand;
        /// <summary>
        /// With 5 configured questions, 3 show at first and the load-more flag is true (5 &gt; 3).
        /// Loading more then adds the remaining 2.
        /// </summary>
        private const int PREVIEW_QUESTIONS_COUNT = 3;
        private bool _isNeedToShowLoadMoreQuestions;
        private ObservableRangeCollection<QuestionModel> _questions;
        private System.Collections.Generic.List<QuestionModel> _allQuestions;

        /// <summary>
        /// The null-coalescing assignment creates the command on first read and returns the same
        /// instance afterwards.
        /// </summary>
        public ICommand ReadFullPolicyCommand => _readFullPolicyCommand ?? (_readFullPolicyCommand = new AsyncCommand(OnReadFullPolicyCommandAsync));

        public ICommand OpenLinkCommand => _openLinkCommand ?? (_openLinkCommand = new AsyncCommand<string>(OnOpenLinkCommandAsync));

        public ICommand GoToShopsCommand => _goToShopsCommand ?? (_goToShopsCommand = new Command(OnGoToShopsCommand));

        public ICommand LoadMoreQuestionsCommand => _loadMoreQuestionsCommand ?? (_loadMoreQuestionsCommand = new Command(OnLoadMoreQuestions));
        
        public ObservableRangeCollection<QuestionModel> Questions
        {
            get => _questions;
            set => SetField(ref _questions, value);
        }

        public bool IsNeedToShowLoadMoreQuestions
        {
            get => _isNeedToShowLoadMoreQuestions;
            set => SetField(ref _isNeedToShowLoadMoreQuestions, value);
        }
        
        public HowItWorksViewModel()
        {
            Title = AppResources.HowItWorks;
            CanGoBack = true;
            
            Questions = new ObservableRangeCollection<QuestionModel>();
        }
        
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            
            // The type pattern lets only a non-null CashbackFAQFeatureModel through. Without one,
            // nothing is added and _allQuestions stays null.
            if (await FeaturesConfigurationService.GetFeatureAsync<CashbackFAQFeatureModel>() is CashbackFAQFeatureModel config)
            {
                _allQuestions = config.Questions;

                // Questions and the flag are changed inside a main-thread callback.
                DeviceExtensions.InvokeOnMainThreadAsync(() =>
                {
                    Questions.AddRange(_allQuestions.Take(PREVIEW_QUESTIONS_COUNT));
                    // With exactly 3 questions this is false, so the button stays hidden.
                    IsNeedToShowLoadMoreQuestions = _allQuestions.Count > PREVIEW_QUESTIONS_COUNT;
                });
            }
        }

        private async Task OnReadFullPolicyCommandAsync()
        {
            TrackClickEvent("read_mode", "notes");

            await WebBrowserLauncher.OpenTermsAndConditionsAsync();
        }

        private async Task OnOpenLinkCommandAsync(string url)
        {
            // App URL schemes get the first try. The browser opens only when the helper reports
            // that it did not handle the url.
            if (!await DeepLinkingHelper.TryHandleUrlSchemeAsync(url))
            {
                await WebBrowserLauncher.OpenLinkAsync(url);
            }
        }
        
        /// <summary>
        /// Expects InitializeAsync to have set _allQuestions. Skipping the preview count avoids
        /// adding the first three a second time.
        /// </summary>
        private void OnLoadMoreQuestions()
        {
            var restOfQuestions = _allQuestions.Skip(PREVIEW_QUESTIONS_COUNT);
            
            Questions.AddRange(restOfQuestions);
            IsNeedToShowLoadMoreQuestions = false;
        }
        
        private void OnGoToShopsCommand()
        {
            // The click is tracked before the tab changes.
            TrackClickEvent("go_shopping", "about");

            TabbedPageHelper.SetSelectedTab(TabType.Stores, true);
        }
    }
}
