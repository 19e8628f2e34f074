/*
 * Rating popup that shows a row of smiles and reacts to the one the user taps. Each tap logs a
 * click, stores the choice in ReviewType, then branches. Good closes with Ok, Sad switches the
 * popup to its follow-up state, and any other type closes with None. The constructor sets the
 * starting state: the main title, the Submit button text, a close button and the smiles visible.
 */
using Dralevik.Mobile.Helpers;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Xamarin.Forms;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class StoreReviewPopupViewModel : BasePopupViewModel<PopupResult>
    {
        #region Private properties

        private string _title;
        private bool _buttonIsVisible;
        private bool _smilesIsVisible;
        private ICommand _imageTapCommand;

        #endregion

        #region Public properties

        public string Title
        {
            get => _title;
            set => SetField(ref _title, value);
        }

        public string AnimationSource { get; set; }

        public string ButtonText { get; set; }

        public string Feedback { get; set; }

        /// <summary>
        /// Set only by OnImageTapped, so whoever handles the close result can read which smile was
        /// chosen.
        /// </summary>
        public StoreReviewType ReviewType { get; private set; }

        public bool ButtonIsVisible
        {
            get => _buttonIsVisible;
            set => SetField(ref _buttonIsVisible, value);
        }

        public bool SmilesIsVisible
        {
            get => _smilesIsVisible;
            set => SetField(ref _smilesIsVisible, value);
        }

        /// <summary>
        /// The tapped smile's type arrives as the command parameter from the view.
        /// </summary>
        public ICommand ImageTapCommand => _imageTapCommand ?? (_imageTapCommand = new Command<StoreReviewType>(OnImageTapped));

        #endregion

        public StoreReviewPopupViewModel()
        {
            // ButtonIsVisible stays false here, so the button shows only after a Sad tap.
            AnimationSource = AnimationSourceProvider.StoreReviewAnimationSource;
            ButtonText = AppResources.Submit;
            Title = AppResources.MainStoreReviewPopupTitle;
            IsVisibleCloseButton = true;
            SmilesIsVisible = true;
        }

        private void OnImageTapped(StoreReviewType type)
        {
            // The click is tracked with the enum member's value before any branch, so every tap is
            // recorded.
            TrackClickEvent(type.GetMemberValue());
            ReviewType = type;

            switch (type)
            {
                case StoreReviewType.Good:
                    ClosePopup(PopupResult.Ok);
                    break;
                // The popup stays open: the title changes, the button appears and the smiles are
                // hidden.
                case StoreReviewType.Sad:
                    Title = AppResources.MainStoreReviewPopupSadTitle;
                    ButtonIsVisible = true;
                    SmilesIsVisible = false;
                    break;
                // Any type other than Good or Sad closes the popup with None.
                default:
                    ClosePopup(PopupResult.None);
                    break;
            }
        }
    }
}
