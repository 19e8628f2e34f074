/*
 * Base for tab view models: it fixes the tab's type at construction and holds a link to the owning
 * navigation tab view model.
 */
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.ViewModels.Base
{
    public abstract class BaseTabViewModel : BaseNavigationViewModel
    {
        #region Properties

        public NavigationTabViewModel NavigationTabViewModel { get; set; }

        public TabType Type { get; }

        #endregion

        #region Constructor

        public BaseTabViewModel(TabType type)
        {
            Type = type;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Empty hook for subclasses to override; nothing in this class calls it.
        /// </summary>
        public virtual void OnSilentAppearing()
        {
        }

        #endregion
    }
}
