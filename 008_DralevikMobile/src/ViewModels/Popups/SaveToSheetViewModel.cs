/*
 * Sheet that lets the user pick lists to save to and create a new one. OnAppearing fetches the
 * lists and appends one selectable item per list, preselecting the ids in ExistingListIds, and
 * keeps the raw models in ListModels. ShowEntryCommand reveals the name entry.
 * CreateNewListCommand validates the name, then either moves a list with the same name to the top
 * and selects it, or creates the list through the service. A created list is inserted at the top
 * of both MyLists and ListModels. Server errors appear through ListName.Error. The class is marked
 * Obsolete, so references compile with a warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Collections;
using Xamarin.Forms;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModels.Lists;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Validations;
using Dralevik.Mobile.Validations.Rules;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Popups
{
    [Obsolete]
    public class SaveToSheetViewModel : BasePopupViewModel<PopupResult>
    {
        #region Private properties

        /// <summary>
        /// Used both as the fallback when a response has no status code and as the value compared
        /// against in TryToCreateNewList.
        /// </summary>
        private const int UnprocessableEntityStatusCode = 422;

        private ObservableRangeCollection<ExtendedSelectableItemViewModel> _myLists;
        private bool _isLoading;
        private bool _isEntryVisible;
        private string _title;
        private string _buttonText;
        private ICommand _createNewListCommand;
        private ICommand _showEntryCommand;

        #endregion

        #region Public properties

        private IListService ListsService => DependencyService.Container.Resolve<IListService>();

        public ICommand CreateNewListCommand => _createNewListCommand ?? (_createNewListCommand = new AsyncCommand(OnCreateNewListCommand));

        public ICommand ShowEntryCommand => _showEntryCommand ?? (_showEntryCommand = new Command(OnShowEntryCommand));

        /// <summary>
        /// Set by the caller before the sheet appears. When it is null, no list starts selected.
        /// </summary>
        public List<int> ExistingListIds { get; set; }

        /// <summary>
        /// The raw list models. New lists are inserted here at the same position as in MyLists, so
        /// a caller can read the created list's details.
        /// </summary>
        public List<ListModel> ListModels { get; set; }

        #endregion

        public SaveToSheetViewModel()
        {
            // The collection must exist before OnAppearing, which calls AddRange on it rather than
            // replacing it.
            MyLists = new ObservableRangeCollection<ExtendedSelectableItemViewModel>();
        }

        #region BaseSheetViewModel implementation

        public override async void OnAppearing()
        {
            // IsLoading is true only while the fetch is awaited.
            IsLoading = true;
            var response = await ListsService.GetListsAsync();
            IsLoading = false;

            if (response?.Lists != null)
            {
                // Each item is appended, and IsSelected is true only when ExistingListIds contains
                // that list's id.
                MyLists.AddRange(response.Lists.Select(l => new ExtendedSelectableItemViewModel(false)
                {
                    Id = l.Id,
                    Text = l.Name,
                    IsSelected = ExistingListIds?.Contains(l.Id) ?? false
                }));

                ListModels = response?.Lists;
            }
        }

        public override void OnDisappearing()
        {

        }

        #endregion

        #region Public Properties

        public ObservableRangeCollection<ExtendedSelectableItemViewModel> MyLists
        {
            get => _myLists;
            set => SetField(ref _myLists, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetField(ref _isLoading, value);
        }

        public bool IsEntryVisible
        {
            get => _isEntryVisible;
            set => SetField(ref _isEntryVisible, value);
        }

        public string Title
        {
            get => _title;
            set => SetField(ref _title, value);
        }

        public string ButtonActionText
        {
            get => _buttonText;
            set => SetField(ref _buttonText, value);
        }

        /// <summary>
        /// The list name must be non-empty and at most 255 characters. Server-side failures are
        /// reported through the same object's Error and IsValid.
        /// </summary>
        private ValidatableObject<string> _listName = new ValidatableObject<string>
        {
            Validations =
            {
                new IsNotNullOrEmptyRule(),
                new MaxNumberOfCharactersRule(255)
            }
        };

        public ValidatableObject<string> ListName
        {
            get => _listName;
            set => SetField(ref _listName, value);
        }

        #endregion

        #region Methods

        private void OnShowEntryCommand()
        {
            // PageName is set before the click is tracked, so this event is attributed to
            // "tag_saved".
            PageName = "tag_saved";
            TrackClickEvent("create_list");

            IsEntryVisible = true;
        }

        private async Task OnCreateNewListCommand()
        {
            TrackClickEvent("list");
            // Clears any earlier server error before the local rules run again.
            ListName.IsValid = true;

            // Nothing happens unless the entry is showing and the local rules pass.
            if (IsEntryVisible && _listName.Validate())
            {
                // The match is case-insensitive and trims only the typed value. For example,
                // typing "Gifts " matches an existing "gifts", but an existing name with trailing
                // spaces does not match.
                var sameList = MyLists.FirstOrDefault(l => l.Text.ToLower().Equals(ListName.Value.Trim().ToLower()));

                if (sameList != null)
                {
                    // Removing and reinserting at index 0 moves the existing list to the top
                    // instead of creating a duplicate.
                    MyLists.Remove(sameList);
                    MyLists.Insert(0, sameList);
                    ListName.Value = String.Empty;
                    IsEntryVisible = false;
                    sameList.IsSelected = true;
                }
                else
                {
                    await TryToCreateNewList();
                }
            }
        }

        private async Task TryToCreateNewList()
        {
            IsLoading = true;
            // The entry value is sent as typed. IsLoading covers only the awaited call.
            var response = await ListsService.CreateListAsync(ListName.Value);
            IsLoading = false;

            // Success is judged by Data being present, not by the status code.
            if (response?.Data != null)
            {
                ListName.Value = String.Empty;
                IsEntryVisible = false;
                MyLists.Insert(0, new ExtendedSelectableItemViewModel(false)
                {
                    Id = response.Data.Id,
                    Text = response.Data.Name,
                    IsSelected = true
                });

                // ListModels is only set in OnAppearing when lists were returned, so it is
                // created here when that load did not set it.
                if (ListModels == null)
                {
                    ListModels = new List<ListModel>();
                }

                // The new list's details come from the response, not from the typed name.
                ListModels.Insert(0, new ListModel
                {
                    Id = response.Data.Id,
                    Name = response.Data.Name,
                    Description = response.Data.Description,
                    ShortenUrl = response.Data.ShortenUrl
                });
            }
            else if (response?.Errors?.Any() == true)
            {
                // A missing status code counts as 422. So a null code or 422 gives
                // SomethingWentWrong, while any other code, such as 409, gives
                // ListAlreadyExistsWithThatName.
                ListName.Error = (int)response.StatusCode.GetValueOrDefault((HttpStatusCode)UnprocessableEntityStatusCode)
                    == UnprocessableEntityStatusCode
                    ? AppResources.SomethingWentWrong : AppResources.ListAlreadyExistsWithThatName;
                // Marking the name invalid lets the view show the error set just above.
                ListName.IsValid = false;
            }
        }

        #endregion
    }
}
