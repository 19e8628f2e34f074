/*
 * Declares a bottom-sheet strategy that exposes its content views and vertical translation. It
 * covers setup on a ContentPage, orientation and screen-mode layout, closing with a PopupResult,
 * background color, animated translation and gesture recognizers.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.Native.Base
{
    public interface IBottomSheetStrategy
    {
        IList<View> Content { get; }

        double ContentTranslationY { get; set; }

        /// <summary>
        /// The TaskCompletionSource of PopupResult is handed over at setup; heightCoefficient is
        /// nullable and defaults to null.
        /// </summary>
        void Initialize(
            ContentPage page,
            TaskCompletionSource<PopupResult> taskCompletionSource,
            double? heightCoefficient = null);

        void SetUIByOrientationMode(OrientationMode orientation);

        void SetScreenMode(PopupScreenMode mode);

        void Close(PopupResult popupResult);

        void SetContentBackgroundColor(Color color);

        void ContentTranslateTo(double x, double y, uint length, Easing easing);

        void AddContentGestureRecognizer(GestureRecognizer gr);

        void RemoveContentGestureRecognizer(GestureRecognizer gr);
    }
}
