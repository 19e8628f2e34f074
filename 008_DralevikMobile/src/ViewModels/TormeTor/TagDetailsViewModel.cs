/*
 * Page view model that hosts a BaseTagDetailsViewModel as Context and gives it a continue callback
 * and a setter for validation mode. Continue navigates to the in-app review order page with the
 * context's tag data. Going back or Release resolves the opener's completion source with null.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace Dralevik.Mobile.ViewModels.TormeTor
{
    public class TagDetailsViewModel : BasePageViewModel, INavigationResultHandler
    {
        #region Fields

        bool _isValidationMode;

        TaskCompletionSource<object> _navigationResultCompletionSource;
        #endregion

        #region Properties

        public BaseTagDetailsViewModel Context { get; }

        public bool IsValidationMode
        {
            get => _isValidationMode;
            set => SetField(ref _isValidationMode, value);
        }

        /// <summary>
        /// Builds a new Command on every read, each one delegating to the context's handler.
        /// </summary>
        public ICommand SelectPropertyCommand
            => new Command<TagPropertyOptionModel>(Context.OnSelectPropertyCommand);

        #endregion

        #region Constructor

        public TagDetailsViewModel(TagDataModel tagDataModel)
        {
            CanGoBack = true;

            // The context calls back into OnContinueCommand and SetValidationMode, so
            // IsValidationMode changes whenever the context sets it.
            Context = new BaseTagDetailsViewModel(tagDataModel, OnContinueCommand, SetValidationMode)
            {
                PageName = "kp_tag_details"
            };
        }

        #endregion

        #region Inteface Implementation

        public void SetCompletionSource(TaskCompletionSource<object> completionSource)
        {
            _navigationResultCompletionSource = completionSource;
        }

        public void Release()
        {
            _navigationResultCompletionSource?.TrySetResult(null);
        }

        #endregion
        #region Overrides

        protected override async Task OnGoBackCommandAsync()
        {
            // Back navigation runs first, then the opener's await is resolved with null; the
            // null-conditional call covers a source that was never set.
            await base.OnGoBackCommandAsync();

            _navigationResultCompletionSource?.TrySetResult(null);
        }

        #endregion

        #region Utils

        void SetValidationMode(bool value)
        {
            IsValidationMode = value;
        }

        #endregion

        #region Command Handlers

        async Task OnContinueCommand()
        {
            await NavigationService.NavigateToAsync(new InappReviewOrderViewModel(Context.TagDataModel), true);
        }

        #endregion
    }
}
