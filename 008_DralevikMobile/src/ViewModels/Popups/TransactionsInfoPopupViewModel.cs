/*
 * A popup that holds only a formatted text, set at construction and read-only afterwards, and
 * returns a PopupResult.
 */
using Dralevik.Mobile.Enums;
using Xamarin.Forms;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class TransactionsInfoPopupViewModel : BasePopupViewModel<PopupResult>
    {
        public FormattedString FormattedText { get; }
        
        public TransactionsInfoPopupViewModel(FormattedString formattedText)
        {
            FormattedText = formattedText;
        }
    }
}
