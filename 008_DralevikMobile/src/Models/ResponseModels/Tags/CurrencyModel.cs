/*
 * A currency's name and symbol, as used inside PriceModel.
 */
namespace Dralevik.Mobile.Models.ResponseModels.Tags
{
    public class CurrencyModel
    {
        public string Name { get; set; }
        public string Symbol { get; set; }
    }
}
