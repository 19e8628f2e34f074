using Xamarin.Forms;

namespace Dralevik.Mobile.Effects
{
    /// <summary>
    /// Class for border view effect
    /// </summary>
    public class BorderEffect : RoutingEffect
    {
        /// <summary>
        /// Border color property
        /// </summary>
        public static readonly BindableProperty BorderColorProperty = 
            BindableProperty.CreateAttached(

                // Define name property
                propertyName: "BorderColor",

                // Return type is Color (border color),
                returnType: typeof(Color),

                // Owner type
                declaringType: typeof(BorderEffect),

                // Default value (light gray border)
                defaultValue: Color.LightGray, 

                // Two way property change
                defaultBindingMode: BindingMode.TwoWay,
                validateValue: null,
                propertyChanged: null,
                propertyChanging: null,
                coerceValue: null,
                defaultValueCreator: null);

        
        /// <summary>
        /// Border width property
        /// </summary>
        public static readonly BindableProperty BorderWidthProperty = 
            BindableProperty.CreateAttached(

                // Define name property
                propertyName: "BorderWidth",

                // Return type is float (border width),
                returnType: typeof(float),

                // Owner type
                declaringType: typeof(BorderEffect),

                // Default value (1 = thin border)
                defaultValue: 1f, 

                // Two way property change
                defaultBindingMode: BindingMode.TwoWay,
                validateValue: null,
                propertyChanged: null,
                propertyChanging: null,
                coerceValue: null,
                defaultValueCreator: null);

        
        /// <summary>
        /// Border corner radius property
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty = 
            BindableProperty.CreateAttached(

                // Define name property
                propertyName: "CornerRadius",

                // Return type is int (corner radius),
                returnType: typeof(int),

                // Owner type
                declaringType: typeof(BorderEffect),

                // Default value (0 = square corners)
                defaultValue: 0, 

                // Two way property change
                defaultBindingMode: BindingMode.TwoWay,
                validateValue: null,
                propertyChanged: null,
                propertyChanging: null,
                coerceValue: null,
                defaultValueCreator: null);

        #region Parameters properties

        /// <summary>
        /// Get border color
        /// </summary>
        public static Color GetBorderColor(BindableObject view) => (Color) view.GetValue(BorderColorProperty);

        /// <summary>
        /// Set border color
        /// </summary>
        public static void SetBorderColor(BindableObject view, Color value) => view.SetValue(BorderColorProperty, value);
        
        /// <summary>
        /// Get border width
        /// </summary>
        public static float GetBorderWidth(BindableObject view) => (float) view.GetValue(BorderWidthProperty);

        /// <summary>
        /// Set border width
        /// </summary>
        public static void SetBorderWidth(BindableObject view, float value) => view.SetValue(BorderWidthProperty, value);

        /// <summary>
        /// Get corner radius
        /// </summary>
        public static int GetCornerRadius(BindableObject view) => (int) view.GetValue(CornerRadiusProperty);

        /// <summary>
        /// Set corner radius
        /// </summary>
        public static void SetCornerRadius(BindableObject view, int value) => view.SetValue(CornerRadiusProperty, value);
        #endregion
        
        /// <summary>
        /// The name passed to the base constructor must match the platform effect's resolution
        /// group and export name, or the border is not applied. BorderColor, BorderWidth and
        /// CornerRadius are read from the attached properties on the element. Their defaults are
        /// light gray, a width of 1 and a radius of 0, which gives square corners. The getters
        /// unbox directly, so a value set through SetValue must have the exact declared type. That
        /// means float for width and int for radius; passing a double or float respectively makes
        /// the cast throw.
        /// </summary>
        public BorderEffect()
            : base("Dralevik.Mobile.Effects.BorderEffect")
        {
        }
    }
}
