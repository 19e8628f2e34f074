/*
 * Moves a bottom sheet's content stack and its backing BoxView as one unit: translations and moves
 * apply to both, and closing slides both below the parent before completing the pending result
 * task. The protected fields hold the views and that task; the methods here only read them, never
 * assign them.
 */
using System;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.Native.Base
{
    public class BaseBottomSheetStrategy
    {
        protected TaskCompletionSource<PopupResult> _popupTaskCompletionSource;
        protected double? _heightCoefficient;
        protected Grid _grid;
        protected ContentPage _parent;
        protected StackLayout _contentLayout;
        protected BoxView _backgroundColor;
        /// <summary>
        /// Reads from the content layout alone and gives 0 when it is null; setting also moves the
        /// background box, and does nothing while the content layout is null.
        /// </summary>
        public double ContentTranslationY {
            get {
                return _contentLayout?.TranslationY ?? 0d;
            }
            set {
                if (_contentLayout != null)
                {
                    _contentLayout.TranslationY = value;
                    _backgroundColor.TranslationY = value;
                }
            }
        }

        protected void OnDraggableViewTapped(object sender, EventArgs e)
        {
            DownSheetAnimation(PopupResult.Close);
        }

        async Task DownSheetAnimation(PopupResult popupResult)
        {
            // Clearing the grid's recognizers first stops taps or drags from starting another
            // close during the slide.
            _grid.GestureRecognizers.Clear();
            _backgroundColor.TranslateTo(0, _parent.Height, 300, Easing.SinIn);
            // Only the content slide is awaited; both take 300 ms and travel the parent's full
            // height, so the result is set once the sheet is off screen.
            await _contentLayout.TranslateTo(0, _parent.Height, 300, Easing.SinIn);
            // TrySetResult makes a second close harmless, and a null task source is skipped.
            _popupTaskCompletionSource?.TrySetResult(popupResult);
        }

        public void Close(PopupResult popupResult)
        {
            DownSheetAnimation(popupResult);
        }

        public void SetContentBackgroundColor(Color color)
        {
            _backgroundColor.Color = color;
        }

        public void ContentTranslateTo(double x, double y, uint length, Easing easing)
        {
            _contentLayout.TranslateTo(x, y, length, easing);
            _backgroundColor.TranslateTo(x, y, length, easing);
        }

        public void AddContentGestureRecognizer(GestureRecognizer gr)
        {
            if (!_grid.GestureRecognizers.Contains(gr)) _grid.GestureRecognizers.Add(gr);
        }

        public void RemoveContentGestureRecognizer(GestureRecognizer gr)
        {
            if (_grid.GestureRecognizers.Contains(gr)) _grid.GestureRecognizers.Remove(gr);
        }
    }
}
