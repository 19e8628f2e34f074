/*
 * Order review screen commands: buy, choose or add a card and a shipping address, choose delivery,
 * open terms and go back, each asynchronous.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces
{
    public interface IReviewOrderViewModel
    {
        Task OnBuyCommand();
        
        Task OnSelectCardCommand();
        
        Task OnSelectShippingAddressCommand();
        
        Task OnOpenTermsAndConditionsCommand();
        
        Task OnSelectDeliveryCommand();
        
        Task OnAddCardCommand();

        Task OnAddShippingAddressCommand();

        Task OnBackCommand();
    }
}
