/*
 * Supplies the bindable state for a bottom sheet that shows a message, an icon or image, and up to
 * two actions. The text and image properties raise change notification through SetField. Each
 * command is created on first read and calls a virtual handler, which sends a click event named by
 * the matching event property. Subclasses can override the handlers, and any event name left unset
 * reaches TrackClickEvent as null.
 */
using System.Windows.Input;
using Dralevik.Mobile.Interfaces.Native;
using Xamarin.Forms;

namespace Dralevik.Mobile.Models.Native
{
    public class BaseSnrtLoadingErrorViewModel : BaseNativeBottomSheetViewModel
    {
        private string _description;
        private string _iconSource;
        private string _secondaryDescription;
        private string _mainActionDescription;
        private string _secondaryActionDescription;
        private string _failedLoadedImageName;
        private string _placeholderImageName;
        private string _imageUrl;
        private ICommand _mainActionCommand;
        private ICommand _secondaryActionCommand;

        /// <summary>
        /// Created on first access and then cached, so every binding gets the same instance.
        /// </summary>
        public ICommand MainActionCommand => _mainActionCommand ??= new Command(OnMainActionCommand);

        public ICommand SecondaryActionCommand => _secondaryActionCommand ??= new Command(OnSecondaryActionCommand);

        public string Description
        {
            get => _description;
            set => SetField(ref _description, value);
        }

        public string SecondaryDescription
        {
            get => _secondaryDescription;
            set => SetField(ref _secondaryDescription, value);
        }

        public string MainActionDescription
        {
            get => _mainActionDescription;
            set => SetField(ref _mainActionDescription, value);
        }

        public string SecondaryActionDescription
        {
            get => _secondaryActionDescription;
            set => SetField(ref _secondaryActionDescription, value);
        }

        public string IconSource
        {
            get => _iconSource;
            set => SetField(ref _iconSource, value);
        }

        public string ImageUrl
        {
            get => _imageUrl;
            set => SetField(ref _imageUrl, value);
        }

        public string FailedLoadedImageName
        {
            get => _failedLoadedImageName;
            set => SetField(ref _failedLoadedImageName, value);
        }

        public string PlaceholderImageName
        {
            get => _placeholderImageName;
            set => SetField(ref _placeholderImageName, value);
        }

        /// <summary>
        /// A plain auto-property with no change notification. It only names the event sent on a
        /// tap, so setting it any time before the tap is enough.
        /// </summary>
        public string AloomaMainActionEvent
        {
            get; set;
        }

        public string AloomaSecondaryActionEvent
        {
            get; set;
        }

        /// <summary>
        /// Protected, so only subclasses can create an instance.
        /// </summary>
        protected BaseSnrtLoadingErrorViewModel(IExtensionNavigationService navigationService) : base(navigationService)
        {
        }

        /// <summary>
        /// An override that does not call base sends no click event.
        /// </summary>
        protected virtual void OnMainActionCommand()
        {
            TrackClickEvent(AloomaMainActionEvent);
        }

        protected virtual void OnSecondaryActionCommand()
        {
            TrackClickEvent(AloomaSecondaryActionEvent);
        }
    }
}
