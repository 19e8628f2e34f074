using Xamarin.Forms;
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Effects
{
    /// <summary>
    /// Class for blur view effect
    /// </summary>
    public class BlurEffect : RoutingEffect
    {
        /// <summary>
        /// Blur style property
        /// </summary>
        public static readonly BindableProperty BlurStyleProperty = 
            BindableProperty.CreateAttached(
                
                // Define name property
                propertyName: "BlurStyle",
                
                // Return type is BlurStyle (blur style),
                returnType: typeof(BlurStyle),

                // Owner type
                declaringType: typeof(BlurEffect),

                // Default value (dark blur)
                defaultValue: BlurStyle.Dark, 

                // Two way property change
                defaultBindingMode: BindingMode.TwoWay,
                validateValue: null,
                propertyChanged: null,
                propertyChanging: null,
                coerceValue: null,
                defaultValueCreator: null);

        
        /// <summary>
        /// Blur amount property
        /// </summary>
        public static readonly BindableProperty BlurAmountProperty =
            BindableProperty.CreateAttached(

                // Define name property
                propertyName: "BlurAmount",

                // Return type is double (blur amount),
                returnType: typeof(double),

                // Owner type
                declaringType: typeof(BlurEffect),

                // Default value (0 = no blur)
                defaultValue: 0.85, 

                // Two way property change
                defaultBindingMode: BindingMode.TwoWay,
                validateValue: null,
                propertyChanged: null,
                propertyChanging: null,
                coerceValue: null,
                defaultValueCreator: null);

        #region Parameters properties

        /// <summary>
        /// Get blur style
        /// </summary>
        public static BlurStyle GetBlurStyle(BindableObject view) => (BlurStyle) view.GetValue(BlurStyleProperty);

        /// <summary>
        /// Set blur style
        /// </summary>
        public static void SetBlurStyle(BindableObject view, BlurStyle value) => view.SetValue(BlurStyleProperty, value);
        
        /// <summary>
        /// Get blur amount
        /// </summary>
        public static double GetBlurAmount(BindableObject view) => (double) view.GetValue(BlurAmountProperty);

        /// <summary>
        /// Set blur amount
        /// </summary>
        public static void SetBlurAmount(BindableObject view, double value) => view.SetValue(BlurAmountProperty, value);

        #endregion
        
        /// <summary>
        /// Constructor
        /// </summary>
        public BlurEffect() : base("Dralevik.Mobile.Effects.BlurEffect")
        {
        }
    }
}
