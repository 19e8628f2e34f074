/*
 * Base for tabs with paged loading and pull-to-refresh. Subclasses supply the load-more and
 * refresh handlers, each wrapped once in a lazily created command, and may override LoadDataAsync,
 * which reports success by default.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.ViewModels.Base
{
    public abstract class ScrollableTabViewModel : BaseTabViewModel
    {
        private ICommand _loadMoreItemsCommand;
        private ICommand _refreshItemsCommand;

        protected abstract Task OnLoadMoreItemsCommand();
        protected abstract Task OnRefreshItemsCommand();

        public virtual ICommand LoadMoreItemsCommand => _loadMoreItemsCommand ?? (_loadMoreItemsCommand = new AsyncCommand(OnLoadMoreItemsCommand));

        public ICommand RefreshItemsCommand => _refreshItemsCommand ?? (_refreshItemsCommand = new AsyncCommand(OnRefreshItemsCommand));

        protected virtual Task<bool> LoadDataAsync() => Task.FromResult(true);

        public ScrollableTabViewModel(TabType type) : base(type)
        {
        }

        public void PopIfNavigationTabIsPresented()
        {
            // Does nothing when no navigation tab view model is attached.
            NavigationTabViewModel?.Pop();
        }
    }
}
