/*
 * Flattens a scraped product entity into one view model: shipping rule fields, discount, product
 * details, parsed prices and the available property choices. The constructor copies the fields and
 * turns the price strings into numbers through GetPrice. It computes the discount amount last,
 * because that step needs Price to be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Dralevik.Mobile.Models.Native;
using Dralevik.Mobile.Models.ResponseModels.Tags;

namespace Dralevik.Mobile.Models
{
    public class TagDataModel
    {
        public string WebPageUrl { get; set; }
        public int RuleId { get; set; }
        public string StoreName { get; set; }
        public double Discount { get; set; }
        public List<DeliveryMethodModel> Methods { get; set; }
        public ShippingRates ShippingRates { get; set; }

        public string Name { get; set; }
        public string Brand { get; set; }
        public string Description { get; set; }
        public string ImageUrl { get; set; }
        public bool StockStatus { get; set; }
        public string PriceString { get; set; }
        public double Price { get; set; }
        public double DiscountAmount { get; set; }
        public string OriginalPriceString { get; set; }
        public double OriginalPrice { get; set; }
        public string PriceCurrency { get; set; }
        public IList<ProductPropertyNativeViewModel> PropertyViewModels { get; set; }

        public bool HasDiscount => Discount > 0;

        /// <summary>
        /// entityModel, its ShippingRates and its TagModel must all be non-null, since each is read
        /// without checks.
        /// </summary>
        public TagDataModel(ProductScrappingEntityModel entityModel, string webPageUrl)
        {
            WebPageUrl = webPageUrl;
            RuleId = entityModel.ShippingRates.RuleId;
            StoreName = entityModel.ShippingRates.RuleName;
            Discount = entityModel.Discount;
            Methods = entityModel.ShippingRates.Methods;
            ShippingRates = entityModel.ShippingRates;

            var data = entityModel.ProductScrappingModel.TagModel;
            Name = data.Name;
            Brand = data.Brand;
            Description = data.Description;
            ImageUrl = data.ImageUrl;
            StockStatus = data.StockStatus;
            PriceString = data.Price;
            Price = GetPrice(data.Price);
            OriginalPriceString = data.OriginalPrice;
            OriginalPrice = GetPrice(data.OriginalPrice);
            // The currency is fixed to USD, whatever the source text shows.
            PriceCurrency = "USD";
            // Each property becomes a view model built from its key and its first option, so an
            // empty option list makes First throw. Only entries whose IsAvailable is true are
            // kept.
            PropertyViewModels = data.Properties
                .Select(prop => new ProductPropertyNativeViewModel(prop.Key, prop.Value.First().Key, prop.Value.First().Value))
                .Where(prop => prop.IsAvailable)
                .ToList();
            // Discount is a percentage. A price of 49.99 with a discount of 10 gives 49.99 * 0.1 =
            // 4.999, which rounds to 5.
            DiscountAmount = Math.Round(Price * (Discount / 100), 2);
        }


        /// <summary>
        /// Keeps only digits, dots and commas, then parses the result with the invariant culture,
        /// where a comma is a thousands separator: "$1,299.99" becomes 1299.99. Text with no such
        /// characters, or text that fails to parse such as "1.2.3", yields 0. value must not be
        /// null.
        /// </summary>
        private double GetPrice(string value)
        {
            var priceChars = value
                .Where(c => char.IsDigit(c) || c == '.' || c == ',')
                .ToArray();

            if (priceChars.Any() && double.TryParse(new string(priceChars), NumberStyles.Any, CultureInfo.InvariantCulture, out var price))
            {
                return Math.Round(price, 2);
            }

            return 0;
        }
    }
}
