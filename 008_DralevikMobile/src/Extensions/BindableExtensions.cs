/*
 * Wraps BindableProperty.Create so that the property type and the declaring type come from generic
 * arguments. A null default falls back to default(TPropertyType), so value-type properties start
 * at zero or false instead of null.
 */
using Xamarin.Forms;

namespace Dralevik.Mobile.Extensions
{
    public static class BindableExtensions {
        public static BindableProperty Create<TPropertyType, TDeclaringType>(string propertyName, 
            object defaultValue = null,
            BindingMode bindingMode = BindingMode.OneWay, 
            BindableProperty.BindingPropertyChangedDelegate propertyChanged = null) 
        { 
            return BindableProperty.Create(propertyName, typeof(TPropertyType), typeof(TDeclaringType), defaultValue ?? default(TPropertyType), bindingMode, propertyChanged: propertyChanged); 
        }
    }
}
