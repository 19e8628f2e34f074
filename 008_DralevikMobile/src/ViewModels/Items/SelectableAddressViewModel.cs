/*
 * Selectable list item holding an address model.
 */
using Dralevik.Mobile.Models;

namespace Dralevik.Mobile.ViewModels.Items
{
    public class SelectableAddressViewModel : SelectableItemViewModel
    {
        public AddressModel Address { get; set; }
    }
}
