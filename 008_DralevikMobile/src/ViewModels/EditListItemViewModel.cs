/*
 * Form for creating a list or editing an existing one, chosen by whether a ListModel is passed to
 * the constructor. Save validates Name, then creates or updates through IListService. On success
 * it pops the page and completes the caller's TaskCompletionSource with a Created or Updated
 * result. On an error response it puts the message on the Name field instead. Delete asks for
 * confirmation, deletes, pops and completes with Deleted. Going back or Release completes with
 * null. Because every completion uses TrySetResult, only the first outcome reaches the caller.
 * ChangeIsBusyState disables both commands while a request runs.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using System.Collections.Generic;
using Xamarin.Forms;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModels.Lists;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.Validations;
using Dralevik.Mobile.Validations.Rules;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Models.Results;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels
{
    public class EditListItemViewModel : BasePageViewModel, INavigationResultHandler
    {
        /// <summary>
        /// Name must be non-empty and at most 255 characters; OnSaveCommand checks these rules
        /// through Validate.
        /// </summary>
        private ValidatableObject<string> _name = new ValidatableObject<string>
        {
            Validations =
            {
                new IsNotNullOrEmptyRule(),
                new MaxNumberOfCharactersRule(255)
            }
        };

        private IListService ListsService => DependencyService.Container.Resolve<IListService>();
        
        private string _description;
        private bool _keepPrivate;
        private bool _canDelete;
        private bool _isBusy;
        private ICommand _deleteCommand;
        private ICommand _saveCommand;

        public TagEditMode EditMode { get; set; }

        private ListModel ListModel { get; set; }

        /// <summary>
        /// CanExecute reads IsBusy, but the button only re-checks it when ChangeIsBusyState raises
        /// ChangeCanExecute.
        /// </summary>
        public ICommand DeleteCommand => _deleteCommand ??= new Command(async () => await OnDeleteCommand(),
            () => !IsBusy);

        public ICommand SaveCommand => _saveCommand ??= new Command(async () => await OnSaveCommand(), () => !IsBusy);


        /// <summary>
        /// Without a model the page creates a new list; with one, Name, Description and KeepPrivate
        /// start from the model's values.
        /// </summary>
        public EditListItemViewModel(ListModel listModel = null)
        {
            Title = AppResources.EditListEditListTitle;
            CanGoBack = true;
            if (listModel != null)
            {
                ListModel = listModel;
                Name.Value = ListModel.Name;
                Description = ListModel.Description;
                KeepPrivate = ListModel.MakeItPrivate;
            }
        }
        /// <summary>
        /// The caller awaits this; it receives an EditListModelResult after a save or delete, or
        /// null when the page is left without one.
        /// </summary>
        TaskCompletionSource<object> _navigationResultCompletionSource;
        public void SetCompletionSource(TaskCompletionSource<object> completionSource)
        {
            _navigationResultCompletionSource = completionSource;
        }

        public void Release()
        {
            // Ends the caller's wait with null; if a result was already set, TrySetResult leaves
            // it unchanged.
            _navigationResultCompletionSource?.TrySetResult(null);
        }

        private async Task OnSaveCommand()
        {
            var trackClickParams = new Dictionary<string, string>
            {
                {"list_id", ListModel?.Id.ToString() ?? Name.Value}
            };
            TrackClickEvent("save", trackClickParams);
            // When validation fails, nothing is sent and the rule's message in _name.Error is
            // shown in an alert.
            if (_name.Validate())
            {
                ChangeIsBusyState(true);
                if (ListModel == null)
                {
                    await CreateList();
                }
                else
                {
                    await UpdateExistingList();
                }

                // Reached after both create and update, so the buttons re-enable even when the
                // server rejected the name.
                ChangeIsBusyState(false);
            }
            else
            {
                await DialogService.ShowPopup<PopupResult, NewAlertPopupViewModel>(new NewAlertPopupViewModel()
                {
                    Message = _name.Error,
                    IsVisibleCloseButton = false,
                    ButtonText = AppResources.Ok
                }, true);
            }
        }

        private async Task CreateList()
        {
            // Clears any earlier server error first, so a stale message does not stay on the field
            // while the new request runs.
            Name.Error = string.Empty;
            Name.IsValid = true;
            var updatedModel = await ListsService.CreateListAsync(_name.Value, _description);
            // A null response, or one with neither data nor errors, changes nothing visible and
            // leaves the field marked valid.
            if (updatedModel?.Data != null)
            {
                // Pops before completing the result, so the caller resumes after this page has
                // gone.
                await NavigationService.PopAsync(true);
                _navigationResultCompletionSource?.TrySetResult(EditListModelResult.Created(updatedModel.Data));
            }
            else if (updatedModel?.Errors?.Any() == true)
            {
                // A status of 422, or a missing status, shows SomethingWentWrong; any other
                // status, for example 409, shows ListAlreadyExistsWithThatName.
                var error = ((int?)updatedModel.StatusCode ?? 422) == 422
                    ? AppResources.SomethingWentWrong
                    : AppResources.ListAlreadyExistsWithThatName;
                Name.Error = error;
                Name.IsValid = false;
            }
        }

        private async Task UpdateExistingList()
        {
            Name.Error = string.Empty;
            Name.IsValid = true;
            // Uses ListModel.Id, so this path runs only when the page was opened with an existing
            // list.
            var updatedModel = await ListsService.UpdateListAsync(ListModel.Id, _name.Value, _description);
            if (updatedModel?.Data != null)
            {
                await NavigationService.PopAsync(true);
                _navigationResultCompletionSource?.TrySetResult(EditListModelResult.Updated(updatedModel.Data));
            }
            else if (updatedModel != null && updatedModel.Errors.Any())
            {
                var error = ((int?)updatedModel.StatusCode ?? 422) == 422
                    ? AppResources.SomethingWentWrong
                    : AppResources.ListAlreadyExistsWithThatName;
                Name.Error = error;
                Name.IsValid = false;
            }
        }

        private async Task OnDeleteCommand()
        {
            var trackClickParams = new Dictionary<string, string>
            {
                {"list_id", ListModel.Id.ToString()}
            };
            TrackClickEvent("remove", trackClickParams);
            var confirm = await DialogService.ShowPopup<PopupResult, RemovePopupViewModel>(new RemovePopupViewModel()
            {
                IsVisibleCloseButton = true,
                Message = AppResources.EditListDeleteListText,
                OkButtonText = AppResources.Ok,
                CancelButtonText = AppResources.Cancel.ToUpper(),
                PageName = "delete_list"
            }, true);

            // Cancel or close leaves the list and the page unchanged.
            if (confirm == PopupResult.Ok)
            {
                ChangeIsBusyState(true);
                var confirmResult = await ListsService.DeleteListAsync(ListModel.Id);
                if (confirmResult)
                {
                    await NavigationService.PopAsync(true);
                    _navigationResultCompletionSource?.TrySetResult(EditListModelResult.Deleted(ListModel.Id));
                }
                else
                {
                    // Busy is cleared only on failure; on success the page has already been
                    // popped.
                    ChangeIsBusyState(false);
                }
            }
        }

        /// <summary>
        /// Setting IsBusy alone does not make a Command re-query CanExecute, so both commands are
        /// told to refresh here.
        /// </summary>
        private void ChangeIsBusyState(bool state)
        {
            IsBusy = state;
            ((Command)DeleteCommand).ChangeCanExecute();
            ((Command)SaveCommand).ChangeCanExecute();
        }

        #region Properties
        public ValidatableObject<string> Name
        {
            get => _name;
            set => SetField(ref _name, value);
        }

        public bool IsBusy
        {
            get => _isBusy;
            set => SetField(ref _isBusy, value);
        }

        public string Description
        {
            get => _description;
            set => SetField(ref _description, value);
        }

        public bool KeepPrivate
        {
            get => _keepPrivate;
            set => SetField(ref _keepPrivate, value);
        }

        public bool CanDelete
        {
            get => _canDelete;
            set => SetField(ref _canDelete, value);
        }
        #endregion
        protected override async Task OnGoBackCommandAsync()
        {
            await base.OnGoBackCommandAsync();
            // Runs after the base back navigation; if save or delete already completed the source,
            // this has no effect.
            _navigationResultCompletionSource?.TrySetResult(null);
        }
    }
}
