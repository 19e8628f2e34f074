using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models.Native;
using Dralevik.Mobile.Pages.Native.Base;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.Native
{
    /// <summary>
    /// Bottom sheet shown by the native dialog presenter. The layout strategy for the device
    /// idiom builds the sheet, and closing it completes the given task source.
    /// </summary>
    public class NativeBottomSheet : BaseNativeContentPage
    {
        private readonly IBottomSheetStrategy _strategy;
        private readonly TaskCompletionSource<PopupResult> _taskCompletionSource;
        private bool _isOrientationApplied;

        /// <summary>
        /// The views of the sheet's content area; XAML adds its content here.
        /// </summary>
        public IList<View> ContentLayout => _strategy.Content;

        public OrientationMode Orientation { get; private set; } = OrientationMode.Portrait;

        /// <summary>
        /// Click name tracked when the sheet is closed through OnClose.
        /// </summary>
        public string CloseActionName { get; set; }

        public NativeBottomSheet() : this(null)
        {
        }

        public NativeBottomSheet(TaskCompletionSource<PopupResult> taskCompletionSource, double? heightCoefficient = null)
        {
            _taskCompletionSource = taskCompletionSource ?? new TaskCompletionSource<PopupResult>();
            _strategy = BottomSheetFactory.Create();
            _strategy.Initialize(this, _taskCompletionSource, heightCoefficient);
            // The row heights are set here for portrait; derived sheets are not built yet, so
            // their override is only called once the size is known.
            _strategy.SetUIByOrientationMode(Orientation);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            if (width <= 0 || height <= 0)
            {
                return;
            }

            var orientation = width > height ? OrientationMode.Landscape : OrientationMode.Portrait;
            if (!_isOrientationApplied || orientation != Orientation)
            {
                _isOrientationApplied = true;
                Orientation = orientation;
                SetUIByOrientationMode(orientation);
            }
        }

        protected virtual void SetUIByOrientationMode(OrientationMode orientation)
        {
            _strategy.SetUIByOrientationMode(orientation);
        }

        protected virtual void SetScreenMode(PopupScreenMode mode)
        {
            _strategy.SetScreenMode(mode);
        }

        public void SetContentBackgroundColor(Color color)
        {
            _strategy.SetContentBackgroundColor(color);
        }

        /// <summary>
        /// Tracks the close, slides the sheet down and then completes the task source with the
        /// result.
        /// </summary>
        public void CloseWithAnimation(PopupResult result, string trackResult = null)
        {
            TrackClose(result, trackResult);
            _strategy.Close(result);
        }

        /// <summary>
        /// Closes the sheet without tracking; the task completes once the sheet is down.
        /// </summary>
        protected Task InternalDismiss()
        {
            _strategy.Close(PopupResult.Close);
            return _taskCompletionSource.Task;
        }

        protected void OnClose(object sender, EventArgs e)
        {
            CloseWithAnimation(PopupResult.Close, CloseActionName);
        }

        private void TrackClose(PopupResult result, string trackResult)
        {
            switch (BindingContext)
            {
                case NavigationNativeBottomSheetViewModel navigationViewModel:
                    navigationViewModel.TrackCloseEvent(result, trackResult);
                    break;
                case ExtendedBindableObject bindableObject when !string.IsNullOrEmpty(trackResult):
                    bindableObject.TrackClickEvent(trackResult);
                    break;
            }
        }
    }
}
