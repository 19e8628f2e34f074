/*
 * Base for toast popups that return a PopupResult, holding a timeout fixed at construction and an
 * overridable Cancel that does nothing by default.
 */
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.ViewModels.Popups.Toasts
{
    public abstract class BaseToastViewModel : BasePopupViewModel<PopupResult>
    {
        public const int DELAY_TIME = 3000;

        public int TimeOut { get; }

        public BaseToastViewModel(int timeOut)
        {
            TimeOut = timeOut;
        }

        public virtual void Cancel()
        {
        }
    }
}
