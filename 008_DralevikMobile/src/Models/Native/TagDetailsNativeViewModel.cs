/*
 * Bottom-sheet view model that wraps BaseTagDetailsViewModel. It gives the context a continue
 * action, which pushes a review-order view over the same tag data, and a callback that copies
 * validation mode into the bindable IsValidationMode.
 */
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces.Native;
using Dralevik.Mobile.Pages.Native.TormeTor;
using Dralevik.Mobile.ViewModels.TormeTor;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dralevik.Mobile.Models.Native
{
    public class TagDetailsNativeViewModel : BaseNativeBottomSheetViewModel
    {
        private bool _isValidationMode;

        public BaseTagDetailsViewModel Context { get; }

        public bool IsValidationMode
        {
            get => _isValidationMode;
            set => SetField(ref _isValidationMode, value);
        }

        /// <summary>
        /// A new command is created on each read, and each one delegates to the context's handler.
        /// </summary>
        public ICommand SelectPropertyCommand => new Command<TagPropertyOptionModel>(Context.OnSelectPropertyCommand);

        public TagDetailsNativeViewModel(IExtensionNavigationService navigationService, TagDataModel tagDataModel) : base(navigationService)
        {
            // The context receives two callbacks into this instance, so the context decides when
            // to continue and when validation mode changes.
            Context = new BaseTagDetailsViewModel(tagDataModel, OnContinueCommand, SetValidationMode);
        }

        private void SetValidationMode(bool value)
        {
            IsValidationMode = value;
        }

        private Task OnContinueCommand()
        {
            return NavigationService.PushViewAsync(new ReviewOrderView() { BindingContext = new ReviewOrderViewModel(NavigationService, Context.TagDataModel) });
        }
    }
}
