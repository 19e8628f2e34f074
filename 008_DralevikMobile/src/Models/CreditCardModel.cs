/*
 * Holds card entry fields: the card number, the expiry month and year as integers, the CVC and the
 * cardholder name.
 */
namespace Dralevik.Mobile.Models
{
    public class CreditCardModel
    {
        public string CardNumber { get; set; }
        public int ExpiringMonth { get; set; }
        public int ExpiringYear { get; set; }
        public string CardCvc { get; set; }
        public string CardholderName { get; set; }
    }
}
