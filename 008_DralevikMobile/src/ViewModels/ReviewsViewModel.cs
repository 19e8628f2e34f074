/*
 * Lists reviews either for a tag id, fetched from the service, or from a task the caller has
 * already started. Each time the page appears it awaits that source, sets Items and HasItems, and
 * then raises the change of ReviewsDownloadCompleted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModels.Reviews;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels
{
    public class ReviewsViewModel : BasePageViewModel
    {
        private List<ReviewModel> _items;
        private readonly Task<ReviewsResponseModel> _getReviewsTask;

        private IReviewsService _reviewsService => DependencyService.Container.Resolve<IReviewsService>();

        /// <summary>
        /// False when built with a tag id, since no task is held then.
        /// </summary>
        public bool ReviewsDownloadCompleted => _getReviewsTask?.IsCompleted ?? false;

        private int _tagId;
        
        public ReviewsViewModel(int tagId)
        {
            _tagId = tagId;
            CanGoBack = true;
            Title = AppResources.MainReviewsTitle;
        }

        public ReviewsViewModel(Task<ReviewsResponseModel> reviewsTask)
        {
            CanGoBack = true;
            _getReviewsTask = reviewsTask;
        }

        /// <summary>
        /// Starts true so the empty state is not shown before the first result.
        /// </summary>
        private bool _hasItems = true;

        public bool HasItems
        {
            get => _hasItems;
            set => SetField(ref _hasItems, value);
        }

        public List<ReviewModel> Items
        {
            get => _items;
            set => SetField(ref _items, value);
        }

        public override async void OnAppearing()
        {
            base.OnAppearing();

            // A supplied task is awaited, and once finished it yields the same result on every
            // appearing; otherwise the service is called again on each appearing.
            var result = _getReviewsTask != null ? (await _getReviewsTask) : (await _reviewsService.GetTagReviewsAsync(_tagId));
            if (result != null)
            {
                Items = result.Reviews;
                HasItems = Items.Any();
            }
            else
            {
                // A null result shows the empty state and leaves Items unchanged.
                HasItems = false;
            }

            OnPropertyChanged(nameof(ReviewsDownloadCompleted));
        }
    }
}
