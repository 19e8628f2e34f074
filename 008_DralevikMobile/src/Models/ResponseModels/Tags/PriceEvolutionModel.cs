/*
 * Price history held as parallel lists of dates and prices, plus a list of integer indexes and a
 * currency symbol.
 */
using System.Collections.Generic;

namespace Dralevik.Mobile.Models.ResponseModels.Tags
{
    public class PriceEvolutionModel
    {
        public List<string> Dates { get; set; }

        public List<float> Prices { get; set; }

        public List<int> RealPricesIndexes { get; set; }

        public string CurrencySymbol { get; set; }
    }
}
