/*
 * Sheet that shows tags similar to one tag. It is built either from a tag id or from an already
 * started task that yields the similar tags. OnAppearing awaits the task when one was given and
 * otherwise fetches by id. It then wraps each tag in a SimilarTagViewModel that carries this
 * sheet's PageName and a callback that closes the sheet with Ok. HasItems and IsEmptyLabelVisible
 * are always set as opposites. OnDisappearing clears CloseAction.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.DataServices;
using Dralevik.Mobile.Models.ResponseModels.Tags;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class SimilarItemsSheetViewModel : BasePopupViewModel<PopupResult>
    {
        #region Private Fields

        /// <summary>
        /// Only read when no task was supplied. The task constructor leaves it at 0.
        /// </summary>
        private readonly int _tagId;
        private bool _hasItems;
        private bool _isEmptyLabelVisible;
        private readonly Task<List<SimilarTag>> _getSimilarTagsTask;
        private ObservableCollection<SimilarTagViewModel> _similarItems;

        #endregion

        #region Public Properties

        private ITagService TagService => DependencyService.Container.Resolve<ITagService>();

        /// <summary>
        /// A public field that nothing in this class reads or writes.
        /// </summary>
        public SimilarTagViewModel SelectedSimilarTag;

        public ObservableCollection<SimilarTagViewModel> SimilarItems
        {
            get => _similarItems;
            set => SetField(ref _similarItems, value);
        }

        public bool HasItems
        {
            get => _hasItems;
            set => SetField(ref _hasItems, value);
        }

        public bool IsEmptyLabelVisible
        {
            get => _isEmptyLabelVisible;
            set => SetField(ref _isEmptyLabelVisible, value);
        }

        #endregion

        public SimilarItemsSheetViewModel(int tagId)
        {
            _tagId = tagId;
        }

        public SimilarItemsSheetViewModel(Task<List<SimilarTag>> similarTagsTask)
        {
            _getSimilarTagsTask = similarTagsTask;
        }

        private void OnClose()
        {
            CloseAction?.Invoke(PopupResult.Ok);
        }

        public override async void OnAppearing()
        {
            // The supplied task takes priority over the id, so the id is only used by the tag-id
            // constructor.
            var similarTags = _getSimilarTagsTask != null ? await _getSimilarTagsTask : await TagService.GetSimilarTagsAsync(_tagId);

            // A null result leaves SimilarItems null and both flags false, so neither the list nor
            // the empty label is shown.
            if (similarTags != null)
            {
                // PageName is copied at this moment, so a later change to the sheet's PageName
                // does not reach the items.
                var items = similarTags.Select(tag =>
                    new SimilarTagViewModel(tag)
                    {
                        CloseParentViewAction = OnClose,
                        PageName = PageName
                    }).ToList();

                SimilarItems = new ObservableCollection<SimilarTagViewModel>(items);
                // An empty list gives HasItems false and shows the empty label.
                HasItems = similarTags?.Any() == true;
                IsEmptyLabelVisible = !HasItems;
            }
        }

        public override void OnDisappearing()
        {
            // Once this is cleared, a child's close callback still calls OnClose, but the
            // null-conditional invoke then does nothing.
            CloseAction = null;
        }
    }
}
