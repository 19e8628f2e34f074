/*
 * Declares page navigation driven by BaseViewModel instances. It covers forward navigation with or
 * without a result, pops, back and root navigation, replacement, initialization and clearing pages
 * before the current one, and exposes the current page and count.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace Dralevik.Mobile.Interfaces.Services
{
    public interface INavigationService
    {
        Page CurrentPage { get; }

        int PagesCount { get; }

        Task NavigateToAsync<TViewModel>(TViewModel viewModel, bool needShowAnimation = true)
            where TViewModel : BaseViewModel;

        /// <summary>
        /// The animation flag here is named animated rather than needShowAnimation, and both
        /// default to true.
        /// </summary>
        Task<object> NavigateToAsyncWithResult<TViewModel>(TViewModel viewModel, bool animated = true)
            where TViewModel : BaseViewModel;

        Task PopAsync(bool animated = true);

        Task HardwarePopAsync();

        Task NavigateBackAsync(object backNavigationData = null, bool needShowAnimation = true);

        Task NavigateToRootAsync();

        /// <summary>
        /// The target view model type is given only as a type argument, not as an instance.
        /// </summary>
        Task NavigateBackOrReplaceAsync<TViewModel>(bool needShowAnimation = true)
            where TViewModel : BaseViewModel;

        Task PushAndReplaceAsync<TViewModel>(TViewModel view)
            where TViewModel : BaseViewModel;

        void Init<TViewModel>(TViewModel viewModel)
            where TViewModel : BaseViewModel;

        void ClearNavigationStackBeforeCurrentPage();
    }
}
