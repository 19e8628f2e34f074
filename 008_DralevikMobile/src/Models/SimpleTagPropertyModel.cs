/*
 * Immutable pair of a property name and its selected value, both set once in the constructor.
 */
namespace Dralevik.Mobile.Models
{
    public class SimpleTagPropertyModel
    {
        public string PropertyName { get; }
        public string SelectedValue { get; }

        public SimpleTagPropertyModel(string propertyName, string selectedValue, string[] values)
        {
            PropertyName = propertyName;
            SelectedValue = selectedValue;
        }
    }
}
