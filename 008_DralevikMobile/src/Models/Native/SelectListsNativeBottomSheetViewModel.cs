/*
 * Bottom-sheet view model that loads the user's lists into MyLists and lets them create a new list
 * by name. The name entry appears only after ShowEntryCommand runs. Creating checks the typed name
 * against the loaded lists first: a match is moved to the top and selected, and only an unmatched
 * name is sent to the server. Server errors are shown through ListName's Error and IsValid.
 */
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.Validations;
using Dralevik.Mobile.Validations.Rules;
using Xamarin.Forms;
using Dralevik.Mobile.Models.ResponseModels.Lists;
using Dralevik.Mobile.Models.ResponseModel;
using System;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Linq;
using System.Collections.Generic;
using Microsoft.AppCenter.Analytics;
using Xamarin.Essentials;

namespace Dralevik.Mobile.Models.Native
{
    [Obsolete]
    public class SelectListsNativeBottomSheetViewModel : ExtendedBindableObject
    {
        /// <summary>
        /// 422 is the HTTP Unprocessable Entity status, which selects the generic error message
        /// below.
        /// </summary>
        private const HttpStatusCode UnprocessableEntityStatusCode = (HttpStatusCode)422;

        private readonly IListService _listService;
        private bool _isLoading;
        private bool _isEntryVisible;
        private ICommand _createNewListCommand;
        private ICommand _showEntryCommand;
        private ObservableRangeCollection<ExtendedSelectableItemViewModel> _myLists;
        private ValidatableObject<string> _listName;

        public ICommand CreateNewListCommand => _createNewListCommand ??= new AsyncCommand(OnCreateNewListCommand);
        public ICommand ShowEntryCommand => _showEntryCommand ??= new Command(OnShowEntryCommand);
        public ObservableRangeCollection<ExtendedSelectableItemViewModel> MyLists
        {
            get => _myLists;
            set => SetField(ref _myLists, value);
        }
        public bool IsEntryVisible
        {
            get => _isEntryVisible;
            set => SetField(ref _isEntryVisible, value);
        }
        public bool IsLoading
        {
            get => _isLoading;
            set => SetField(ref _isLoading, value);
        }
        public ValidatableObject<string> ListName
        {
            get => _listName;
            set => SetField(ref _listName, value);
        }

        public SelectListsNativeBottomSheetViewModel(IListService listService)
        {
            _listService = listService;
            MyLists = new ObservableRangeCollection<ExtendedSelectableItemViewModel>();
            // A list name must be non-empty and at most 255 characters.
            _listName = new ValidatableObject<string>
            {
                Validations =
                {
                    new IsNotNullOrEmptyRule(),
                    new MaxNumberOfCharactersRule(255)
                }
            };
        }

        /// <summary>
        /// Appends to MyLists without clearing it, and each entry starts unselected. A null result
        /// or an empty Lists collection leaves MyLists unchanged.
        /// </summary>
        public async void Initialize()
        {
            IsLoading = true;

            ListsResponseModel result = await _listService.GetListsAsync();

            IsLoading = false;

            if (result?.Lists?.Any() == true)
            {
                MyLists.AddRange(result.Lists.Select(listModel => new ExtendedSelectableItemViewModel(false)
                {
                    Text = listModel.Name,
                    Id = listModel.Id
                }).ToList());
            }
        }

        private void OnShowEntryCommand()
        {
            IsEntryVisible = true;
        }

        private async Task OnCreateNewListCommand()
        {
            // The click is tracked before any checks, so it is recorded even when the entry is
            // hidden or the name is invalid.
            TrackClickEvent("create_list");

            // Reset first, because TryToCreateNewList sets IsValid to false after a server error.
            ListName.IsValid = true;

            // While the entry is hidden, the command does nothing beyond tracking.
            if (IsEntryVisible && _listName.Validate())
            {
                // The typed value is trimmed and lowercased, while each stored name is only
                // lowercased. For example, " Work " matches a stored "work", but a stored "work "
                // would not match.
                var existingList = MyLists.FirstOrDefault(l => l.Text.ToLower().Equals(ListName.Value.Trim().ToLower()));
                if (existingList != null)
                {
                    // Remove followed by Insert moves the matched list to the top instead of
                    // creating a duplicate.
                    MyLists.Remove(existingList);
                    MyLists.Insert(0, existingList);

                    ListName.Value = string.Empty;
                    IsEntryVisible = false;
                    existingList.IsSelected = true;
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
            // The name is sent untrimmed, unlike the value used in the local duplicate check.
            BaseResponseModel<ListResponseModel> serverResult = await _listService.CreateListAsync(ListName.Value);
            IsLoading = false;

            // On success the entry is cleared and hidden, and the new list is inserted at the top
            // already selected. When Data is null and there are no errors, nothing changes.
            if (serverResult?.Data is not null)
            {
                ListName.Value = string.Empty;
                IsEntryVisible = false;
                MyLists.Insert(0, new ExtendedSelectableItemViewModel(false)
                {
                    Id = serverResult.Data.Id,
                    Text = serverResult.Data.Name,
                    IsSelected = true
                });
            }
            else if (serverResult?.Errors?.Any() == true)
            {
                // A status code that is present and not 422, such as 409, shows the already-exists
                // message. A status of 422, or no status at all, shows the generic message.
                ListName.Error = serverResult.StatusCode.HasValue && serverResult.StatusCode != UnprocessableEntityStatusCode
                    ? AppResources.ListAlreadyExistsWithThatName
                    : AppResources.SomethingWentWrong;
                ListName.IsValid = false;
            }
        }
    }
}
