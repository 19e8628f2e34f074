/*
 * Adds load-more and refresh commands for list pages. Each is created lazily on first access and
 * wraps an abstract method, so subclasses supply only the loading logic.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Interfaces.Handlers;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Items.Retailers;

namespace Dralevik.Mobile.ViewModels.Base
{
    public abstract class ExtendedBasePageViewModel : BasePageViewModel
    {

        #region Base Members

        public ICommand LoadMoreItemsCommand => _loadMoreItemsCommand ?? (_loadMoreItemsCommand = new AsyncCommand(OnLoadMoreItemsCommand));

        public ICommand RefreshItemsCommand => _refreshItemsCommand ?? (_refreshItemsCommand = new AsyncCommand(OnRefreshItemsCommand));

        #endregion

        #region Fields

        private ICommand _loadMoreItemsCommand;
        private ICommand _refreshItemsCommand;

        #endregion

        #region Methods

        protected abstract Task OnLoadMoreItemsCommand();

        protected abstract Task OnRefreshItemsCommand();

        #endregion
    }
}
