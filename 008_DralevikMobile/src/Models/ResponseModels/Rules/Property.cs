/*
 * One named rule property with getter, setter and stock-getter strings and a visibility flag.
 */
namespace Dralevik.Mobile.Models.ResponseModels.Rules
{
    public class Property
    {
        public string Getter { get; set; }
        
        public string Setter { get; set; }
        
        public string StockGetter { get; set; }
        
        public string Name { get; set; }
        
        public bool IsVisible { get; set; }
    }
}
