/*
 * Shows a similar tag from a tags model and, when its command runs, records the click, closes the
 * hosting view and opens the tag's link in the browser.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModels.Tags;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.ViewModels.Items
{
    public class SimilarTagViewModel : ExtendedBindableObject
    {
        /// <summary>
        /// Public field assigned by the owner; if it is left null, closing is skipped.
        /// </summary>
        public Action CloseParentViewAction;

        private ICommand _showDetailsCommand;

        private WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();

        public int RuleId { get; }
        public string Name { get; }
        public string ImageUrl { get; }
        public string TagUrl { get; }
        public ICommand ShowDetailsCommand => _showDetailsCommand ?? (_showDetailsCommand = new AsyncCommand(OnShowDetailsCommandAsync));

        public SimilarTagViewModel(SimilarTag model)
        {
            RuleId = model.RuleId;
            Name = model.Name;
            ImageUrl = model.MainImgUrl;
            TagUrl = model.TagUrl;
        }

        private async Task OnShowDetailsCommandAsync()
        {
            // The click is tracked and the parent closed before the browser opens, so the parent
            // view is gone even if opening the link fails.
            TrackClickEvent("similar_product", "similar_tags");
            CloseParentViewAction?.Invoke();

            var sharedPreferences = DependencyService.Container.Resolve<ISharedPreferences>();
            // The current user id is added to the tag URL as the user_id query parameter.
            var preparedUrl = TagUrl.AddQueryParameterToURL("user_id", sharedPreferences.UserId.ToString());

            // No name or stake is passed; only the rule id identifies the tag.
            await WebBrowserLauncher.OpenLinkAsync(preparedUrl, null, null, RuleId);
        }
    }
}
