/*
 * Shows a toast grid at a given vertical alignment and Y offset, fades it to full opacity, and
 * starts a timer that closes it on its own. Close posts Closed to the main thread with
 * PopupResult.AutoClose as the sender, and sets a flag so the timer does not close it a second
 * time. There is no overlay and no size handling.
 */
using Dralevik.Mobile;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.ViewModels.Popups.Toasts;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Popups.Base
{
    public class ToastPopupStrategy : IPopupStrategy
    {
        protected Grid _contentLayout;
        private bool _isAlreadyClosing;
        private DralevikTimer _closeTimer;

        private Grid _parent;

        private int _yTranslation;
        private LayoutOptions _verticalPosition;
        private const int DefaultTimeOut = 3000;

        public event EventHandler Closed;

        public IList<View> Content => _contentLayout.Children;

        /// <summary>
        /// Null when the content's binding context is not a BaseToastViewModel, which makes the
        /// timer fall back to the default timeout.
        /// </summary>
        private BaseToastViewModel viewModel => _contentLayout.BindingContext as BaseToastViewModel;


        /// <summary>
        /// Only stores the position; the content grid is created in Initialize.
        /// </summary>
        public ToastPopupStrategy(LayoutOptions position, int yTranslation)
        {
            _yTranslation = yTranslation;
            _verticalPosition = position;
           
        }
        
        public void Initialize(Grid view)
        {
            _parent = view;
            _contentLayout = new Grid()
            {
                VerticalOptions = _verticalPosition,
                TranslationY = _yTranslation,
            };
            // No row or column is set, so the toast sits in the parent's first cell and is aligned
            // by its VerticalOptions.
            view.Children.Add(_contentLayout);
        }

        public Task StartAppearingAsync()
        {
            // Timeout comes from the view model, or 3000 ms without one; the flag keeps a manual
            // close from being repeated by the timer. The field keeps the timer from being
            // collected before it fires.
            _closeTimer = new DralevikTimer(_ =>
            {
                if (!_isAlreadyClosing)
                {
                    Close();
                }
            }, viewModel?.TimeOut ?? DefaultTimeOut, 0, false);

            return _contentLayout.FadeTo(1, 300, Easing.CubicOut);
        }

        public Task StartDisappearingAsync()
        {
            return _contentLayout.FadeTo(0, 300, Easing.CubicOut);
        }


        public void RecalculateSize(double width, double height)
        {
        }

        /// <summary>
        /// The offset is added to the base translation rather than to the current one, so repeated
        /// calls do not accumulate. For example, base 40 and y 10 give 50 every time.
        /// </summary>
        public void SetAdditionalTranslationY(int y)
        {
            _contentLayout.TranslationY = _yTranslation + y;
        }

        /// <summary>
        /// Tints the whole parent grid behind the toast.
        /// </summary>
        public void EnableShadowOverlay()
        {
            _parent.BackgroundColor = Color.FromHex("#8061626A");
        }

        /// <summary>
        /// The sender is PopupResult.AutoClose whether the timer or a caller triggers the close,
        /// and the event is posted to the main thread.
        /// </summary>
        public void Close()
        {
            _isAlreadyClosing = true;
            if (_parent is Layout<View> layout)
            {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Closed?.Invoke(PopupResult.AutoClose, EventArgs.Empty);
                    });
            }
           
        }
    }
}
