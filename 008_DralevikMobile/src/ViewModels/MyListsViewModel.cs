/*
 * Shows the signed-in user's lists. It can also create, edit or delete lists, depending on
 * EditMode. The constructor starts loading in the background and marks the page as loading, and
 * the result is applied on the main thread. The add and edit commands open EditListItemViewModel
 * and wait for an EditListModelResult. They then patch Items in place: an add goes to the top, an
 * edit replaces the item at its old position, and a delete removes it. Every removal goes through
 * RemoveItemFromList, so HasItems stays in step with Items.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModels.Lists;
using Dralevik.Mobile.Models.Results;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Popups;

namespace Dralevik.Mobile.ViewModels
{
    public class MyListsViewModel : BasePageViewModel
    {
        private ICommand _addListCommand;
        private ICommand _editListItemCommand;
        private ObservableRangeCollection<ListModel> _items;
        private bool _canCreateList;
        private bool _isLoading;

        /// <summary>
        /// Resolved from the container on every access rather than stored.
        /// </summary>
        private IListService ListsService => DependencyService.Container.Resolve<IListService>();

        /// <summary>
        /// Read only when the load finishes, inside the main-thread callback, and on each edit
        /// command. It picks both CanCreateList and the action a tap on a list performs.
        /// </summary>
        public TagListEditMode EditMode { get; set; }
     
        #region -- Public properties --

        public ObservableRangeCollection<ListModel> Items
        {
            get => _items;
            private set => SetField(ref _items, value);
        }

        public ICommand EditListItemCommand => _editListItemCommand ?? (_editListItemCommand = new AsyncCommand<ListModel>(OnEditListItemCommand));

        public ICommand AddListCommand => _addListCommand ?? (_addListCommand = new AsyncCommand(OnAddListCommand));

        public bool HasItems
        {
            get => _hasItems;
            set => SetField(ref _hasItems, value);
        }

        public bool CanCreateList
        {
            get => _canCreateList;
            set => SetField(ref _canCreateList, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetField(ref _isLoading, value);
        }
        #endregion

        /// <summary>
        /// Starts true, so the view reports items until the first load says otherwise.
        /// </summary>
        private bool _hasItems = true;

        #region -- Constructors --

        public MyListsViewModel()
        {
            Title = AppResources.MyLists;

            CanGoBack = true;
            Items = new ObservableRangeCollection<ListModel>();
            IsLoading = true;
            // Not awaited: the constructor returns at once, and IsLoading stays true until
            // InitAsync clears it.
            Task.Run(InitAsync);
        }
        #endregion

        #region -- Private helpers --

        private async Task InitAsync()
        {
            var response = await ListsService.GetListsAsync();
            var viewModel = response;

            // The call to the list service may finish off the main thread, so every change to
            // bound properties and to Items is marshalled here.
            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                CanCreateList = EditMode != TagListEditMode.Delete;

                // A null response or null Lists leaves Items empty, so HasItems becomes false and
                // loading still ends.
                if (viewModel?.Lists != null)
                {
                    Items.AddRange(viewModel.Lists, NotifyCollectionChangedAction.Add);
                }

                HasItems = Items.Any();

                IsLoading = false;
            });
        }

        /// <summary>
        /// Opens the editor with no model in Create mode, where delete is hidden. A null result or
        /// a deleted result changes nothing.
        /// </summary>
        private async Task OnAddListCommand()
        {
            var viewModel = new EditListItemViewModel(null)
            {
                EditMode = TagEditMode.Create,
                CanDelete = false,
                Title = AppResources.EditListCreateNewListTitle
            };

            var result = await NavigationService.NavigateToAsyncWithResult<EditListItemViewModel>(viewModel) as EditListModelResult;

            if (result != null && !result.IsDeleted)
            {
                var response = result.Model;
                // Only the four fields shown are copied from the editor's model into the new list
                // entry.
                var model = new ListModel
                {
                    Id = response.Id,
                    Name = response.Name,
                    Description = response.Description,
                    ShortenUrl = response.ShortenUrl
                };

                HasItems = true;

                // Either branch leaves the new list first, so the newest list is shown at the top.
                if (Items.Any())
                {
                    Items.Insert(0, model);
                }
                else
                {
                    Items.Add(model);
                }
            }
        }

        /// <summary>
        /// Default allows editing and deleting from the editor, Edit allows editing only, and
        /// Delete asks for confirmation and removes the list straight away. Any other EditMode
        /// value does nothing.
        /// </summary>
        private async Task OnEditListItemCommand(ListModel model)
        {
            switch (EditMode)
            {
                case TagListEditMode.Default:
                    await EditListDetailsAsync(model, TagEditMode.Edit | TagEditMode.Delete);
                    break;

                case TagListEditMode.Edit:
                    await EditListDetailsAsync(model, TagEditMode.Edit);
                    break;

                case TagListEditMode.Delete:
                    await RemoveListAsync(model);
                    break;
            }
        }

        private async Task RemoveListAsync(ListModel model)
        {
            var result = await DialogService.ShowPopup<PopupResult, RemovePopupViewModel>(
                    new RemovePopupViewModel()
                    {
                        IsVisibleCloseButton = true,
                        Message = AppResources.MainMyItemsDeleteListMessage,
                        OkButtonText = AppResources.Yes,
                        CancelButtonText = AppResources.No,
                        PageName = "remove_list"
                    }
                );

            // The item is removed locally only when the user confirms and DeleteListAsync returns
            // true. If the server refuses, the list stays shown.
            if (result == PopupResult.Ok)
            {
                if (await ListsService.DeleteListAsync(model.Id))
                {
                    RemoveItemFromList(model);
                }
            }
        }

        /// <summary>
        /// CanDelete needs both the Delete flag and a non-null model. A null editor result (nothing
        /// returned) leaves Items unchanged.
        /// </summary>
        private async Task EditListDetailsAsync(ListModel model, TagEditMode tagEditMode)
        {
            var editListViewModel = new EditListItemViewModel(model)
            {
                EditMode = tagEditMode,
                CanDelete = tagEditMode.HasFlag(TagEditMode.Delete) && model != null,
                Title = AppResources.EditListEditListTitle
            };

            var editListModelResult = await NavigationService.NavigateToAsyncWithResult<EditListItemViewModel>(editListViewModel) as EditListModelResult;

            if (editListModelResult != null)
            {
                // A result flagged deleted, or one without a model, is treated as a removal.
                if (!editListModelResult.IsDeleted && editListModelResult.Model != null)
                {
                    var response = editListModelResult.Model;
                    var updatedListModel = new ListModel
                    {
                        Id = response.Id,
                        Name = response.Name,
                        Description = response.Description,
                        ShortenUrl = response.ShortenUrl
                    };
                    // The item is found with IndexOf, so model must still be in Items. Example:
                    // editing B in [A, B, C] gives index 1, and the updated copy takes B's place
                    // there.
                    var editedListIndex = Items.IndexOf(model);
                    Items[editedListIndex] = updatedListModel;
                }
                else
                {
                    RemoveItemFromList(model);
                }
            }
        }

        private void RemoveItemFromList(ListModel model)
        {
            Items.Remove(model);
            HasItems = Items.Any();
        }

        #endregion
    }
}
