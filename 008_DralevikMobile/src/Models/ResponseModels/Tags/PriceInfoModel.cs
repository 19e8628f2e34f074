/*
 * One price as a double, with its integer part, fraction part and humanized form each kept as a
 * string.
 */
using Xamarin.Essentials;

namespace Dralevik.Mobile.Models.ResponseModels.Tags
{
    public class PriceInfoModel
    {
        public double Full { get; set; }
        public string Integer { get; set; }
        public string Fraction { get; set; }
        public string Humanized { get; set; }
    }
}
