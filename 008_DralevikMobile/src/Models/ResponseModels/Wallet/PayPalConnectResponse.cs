/*
 * Wraps a single PayPalAccount under a PaypalAccount field.
 */
namespace Dralevik.Mobile.Models.ResponseModels.Wallet
{
    public class PayPalConnectResponse
    {
        public PayPalAccount PaypalAccount { get; set; }
    }
}
