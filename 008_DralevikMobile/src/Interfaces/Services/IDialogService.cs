/*
 * Declares popups with a typed result, native and item-saved popups, an active-popup query, a
 * please-wait view and arbitrary view popups.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.ViewModels.Popups;
using Xamarin.Forms;

namespace Dralevik.Mobile.Interfaces.Services
{
    public interface IDialogService
    {
        /// <summary>
        /// TResult must be a value type, and the view model must derive from BasePopupViewModel of
        /// that same TResult. Both expand flags default to true.
        /// </summary>
        Task<TResult> ShowPopup<TResult, TViewModel>(
            TViewModel popupViewModel,
            bool expandHorizontally = true,
            bool expandVertically = true)
            where TResult : struct
            where TViewModel : BasePopupViewModel<TResult>;

        Task ShowNativePopup(string title, string message, string cancel);

        Task ShowItemSavedPopup(int? tagId);

        object IsPopupActive<TViewModel>();

        void ShowPleaseWaitView(bool indicatorVisibility = false);

        void ClosePleaseWaitView();

        void ShowViewPopup(View view, bool trackScreen = true);
    }
}
