/*
 * Selectable list item holding a card and its combined address text.
 */
using Dralevik.Mobile.Models.RequestModels;

namespace Dralevik.Mobile.ViewModels.Items
{
    public class SelectableCardViewModel : SelectableItemViewModel
    {
        public CardModel Card { get; set; }

        public string CombinedAddressString { get; set; }
    }
}
