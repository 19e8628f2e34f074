/*
 * View model for an error screen with bindable texts and images and two buttons. Each button's
 * command logs its analytics event name and then runs the delegate given to the constructor.
 * Commands are built on first access and cached, and both handlers are virtual so a subclass can
 * replace the action.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace Dralevik.Mobile.ViewModels.TormeTor
{
    public class BaseSnrtLoadingErrorViewModel : ExtendedBindableObject
    {
        #region Fields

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
        /// Either delegate may be null; the handlers then only log the click.
        /// </summary>
        private readonly Func<Task> _mainAction;
        private readonly Func<Task> _secondaryAction;

        #endregion

        #region Properties

        /// <summary>
        /// Created on first read and reused afterwards, so a view binds to the same command
        /// instance each time.
        /// </summary>
        public ICommand MainActionCommand => _mainActionCommand ?? (_mainActionCommand = new AsyncCommand(OnMainActionCommand));

        public ICommand SecondaryActionCommand => _secondaryActionCommand ?? (_secondaryActionCommand = new AsyncCommand(OnSecondaryActionCommand));

        /// <summary>
        /// Each text and image property raises a change through SetField, so the screen can be
        /// filled in after the view has bound to it.
        /// </summary>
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
        /// Passed as is to TrackClickEvent when the main button is tapped, so it must be set before
        /// the user can tap.
        /// </summary>
        public string AloomaMainActionEvent { get; set; }

        /// <summary>
        /// Same as above, for the secondary button.
        /// </summary>
        public string AloomaSecondaryActionEvent { get; set; }

        #endregion

        /// <summary>
        /// Only the actions are set here; texts, images and event names are set through the
        /// properties afterwards.
        /// </summary>
        public BaseSnrtLoadingErrorViewModel(Func<Task> mainAction, Func<Task> secondaryAction)
        {
            _mainAction      = mainAction;
            _secondaryAction = secondaryAction;
        }

        protected virtual Task OnMainActionCommand()
        {
            TrackClickEvent(AloomaMainActionEvent);
            // With no main action this returns a finished Task, so the click is only logged.
            return _mainAction?.Invoke() ?? Task.CompletedTask;
        }

        protected virtual Task OnSecondaryActionCommand()
        {
            TrackClickEvent(AloomaSecondaryActionEvent);
            // Same finished-Task rule as the main action.
            return _secondaryAction?.Invoke() ?? Task.CompletedTask;
        }
    }
}
