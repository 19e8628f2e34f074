/*
 * Base for popup view models that report a typed result. CloseCommand passes its bound parameter
 * to ClosePopup, which hands it to CloseAction, the callback set by whoever shows the popup.
 * Subclasses override ClosePopup to intercept a close, and OnAppearing and OnDisappearing are
 * empty hooks for them to override.
 */
using System;
using System.Windows.Input;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public abstract class BasePopupViewModel<TResult> : ExtendedBindableObject
    {
        private bool _isVisibleCloseButton;
        /// <summary>
        /// Starts true; a subclass can set it to false.
        /// </summary>
        private bool _closeWhenOverlayIsClicked = true;
        private ICommand _closeCommand;

        public Action<TResult> CloseAction;

        protected BasePopupViewModel()
        {

        }

        public bool IsVisibleCloseButton
        {
            get => _isVisibleCloseButton;
            set => SetField(ref _isVisibleCloseButton, value);
        }

        public bool CloseWhenOverlayIsClicked
        {
            get => _closeWhenOverlayIsClicked;
            set => SetField(ref _closeWhenOverlayIsClicked, value);
        }

        public virtual double AnimationWidth { get; set; }

        public virtual double AnimationHeight { get; set; }

        /// <summary>
        /// Created on first read and reused after that. The command parameter has to be a TResult.
        /// </summary>
        public ICommand CloseCommand => _closeCommand ?? (_closeCommand = new Command<TResult>(OnCloseCommand));

        private void OnCloseCommand(TResult result)
        {
            ClosePopup(result);
        }

        protected virtual void ClosePopup(TResult popupResult)
        {
            // If no CloseAction has been assigned, closing does nothing.
            CloseAction?.Invoke(popupResult);
        }

        public virtual void OnAppearing()
        {

        }

        public virtual void OnDisappearing()
        {

        }
    }
}
