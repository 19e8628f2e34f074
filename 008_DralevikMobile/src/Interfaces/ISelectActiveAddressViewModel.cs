/*
 * Address selection commands: add a new address, or edit or remove an existing one given its item
 * view model.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.ViewModels.Items;

namespace Dralevik.Mobile.Interfaces
{
    public interface ISelectActiveAddressViewModel
    {
        Task OnRemoveAddressCommand(SelectableAddressViewModel model);

        Task OnAddNewAddressCommand();
        
        Task OnEditAddressCommand(SelectableAddressViewModel model);
    }
}
