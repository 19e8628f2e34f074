/*
 * Declares navigation over BaseNativeView instances. It exposes the view stack and current view,
 * push variants with and without a result, replace-push with a skip count, counted pops,
 * bottom-sheet closing and screen mode.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Pages.Native.TormeTor;

namespace Dralevik.Mobile.Interfaces.Native
{
    public interface IExtensionNavigationService
    {
        Stack<BaseNativeView> NavigationStack { get; }

        bool HasBackButton { get; set; }

        bool IsAnimated { get; set; }

        BaseNativeView CurrentView { get; }

        void InitializeView(BaseNativeView view);

        Task PushViewAsync(BaseNativeView view);

        Task<object> PushViewWithResultAsync(BaseNativeView view);

        Task PushAndReplaceViewAsync(BaseNativeView view, int skip = 0);

        /// <summary>
        /// popsCount defaults to 1, so a call without arguments requests a single pop.
        /// </summary>
        Task PopViewAsync(int popsCount = 1);

        void CloseBottomSheet(PopupResult result, string trackResult = null);

        void SetScreenMode(PopupScreenMode mode);
    }
}
