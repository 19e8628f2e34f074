/*
 * Declares a disposable presenter for popups built from a factory for any VisualElement, plain and
 * result-returning alerts, and a progress popup. It also covers closing a popup by index and
 * redrawing to a given size.
 */
using System;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Xamarin.Forms;

namespace Dralevik.Mobile.Interfaces.Platform
{
    public interface INativeDialogPresenter : IDisposable
    {
        bool IsAutoDismiss { get; set; }

        void ShowPopup<T>(Func<T> pageInstanceCreator) where T : VisualElement;

        /// <summary>
        /// The caller supplies its own TaskCompletionSource of PopupResult alongside the page
        /// factory.
        /// </summary>
        Task<PopupResult> ShowPopupWithResult<T>(Func<T> pageInstanceCreator, TaskCompletionSource<PopupResult> tcs)
            where T : VisualElement;

        /// <summary>
        /// position defaults to 0 when omitted.
        /// </summary>
        void ClosePopupByIndexPosition(int position = 0);

        Task ShowAlertAsync(string message, string title = null, string buttonText = null);

        Task<PopupResult> ShowPopupResultAlertAsync(
            string message,
            string title = null,
            string buttonText = null,
            string cancelButtonText = null);

        void ShowProgressPopup();

        void HideProgressPopup();

        void RedrawPopup(Size size);
    }
}
