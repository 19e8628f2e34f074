/*
 * Builds a round store tile as a 58 by 58 AbsoluteLayout with three layers: a highlight ring, a
 * shadowed white circle holding a cached logo image, and a badge at the top-right corner. Logo and
 * BadgeText reach the child controls through bindings that are set up once in the constructor. The
 * ring's visibility is set only by the two property-changed callbacks, and it shows only when
 * IsHighlighted and CanHighlight are both true.
 */
using Dralevik.Mobile.Converters;
using Dralevik.Mobile.Enums;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    public class FavouriteStoreView : AbsoluteLayout
    {
        /// <summary>
        /// The default is false, so the ring starts hidden, which matches its initial IsVisible
        /// value.
        /// </summary>
        public static readonly BindableProperty IsHighlightedProperty =
            BindableProperty.Create(nameof(IsHighlighted), typeof(bool), typeof(FavouriteStoreView), false,
                BindingMode.TwoWay, propertyChanged: IsHighlightedPropertyChanged);

        public static readonly BindableProperty CanHighlightProperty =
            BindableProperty.Create(nameof(CanHighlight), typeof(bool), typeof(FavouriteStoreView), true,
                BindingMode.TwoWay, propertyChanged: CanHighlightPropertyChanged);

        public static readonly BindableProperty LogoProperty =
            BindableProperty.Create(nameof(Logo), typeof(string), typeof(FavouriteStoreView), null,
                BindingMode.TwoWay);

        public static readonly BindableProperty BadgeTextProperty =
            BindableProperty.Create(nameof(BadgeText), typeof(string), typeof(FavouriteStoreView), null,
                BindingMode.TwoWay);

        /// <summary>
        /// Assigned in InitializeControl during construction, before any property change can run
        /// the callbacks that dereference it.
        /// </summary>
        private PancakeView _highlightedArea;

        public bool IsHighlighted
        {
            get => (bool)GetValue(IsHighlightedProperty);
            set => SetValue(IsHighlightedProperty, value);
        }

        public bool CanHighlight
        {
            get => (bool)GetValue(CanHighlightProperty);
            set => SetValue(CanHighlightProperty, value);
        }

        public string Logo
        {
            get => (string)GetValue(LogoProperty);
            set => SetValue(LogoProperty, value);
        }

        public string BadgeText
        {
            get => (string)GetValue(BadgeTextProperty);
            set => SetValue(BadgeTextProperty, value);
        }

        /// <summary>
        /// Each callback combines the incoming new value with the control's current value of the
        /// other property. For example, with CanHighlight false, setting IsHighlighted to true
        /// gives false &amp;&amp; true, so the ring stays hidden. Setting CanHighlight to true
        /// afterwards gives true &amp;&amp; true, and the ring appears.
        /// </summary>
        private static void IsHighlightedPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = bindable as FavouriteStoreView;
            
            if (control != null)
            {
                control._highlightedArea.IsVisible = control.CanHighlight && (bool)newvalue;    
            }
        }

        private static void CanHighlightPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = bindable as FavouriteStoreView;
            
            if (control != null)
            {
                control._highlightedArea.IsVisible = control.IsHighlighted && (bool)newvalue;    
            }
        }
        
        /// <summary>
        /// The 58 size leaves 2 units on each side around the 54 ring.
        /// </summary>
        public FavouriteStoreView()
        {
            WidthRequest = 58;
            HeightRequest = 58;
            
            InitializeControl();
        }

        private void InitializeControl()
        {
            CacheImage logoImage = new CacheImage()
            {
                WidthRequest = 50,
                HeightRequest = 50,
                CacheMode = ImageCache.LocalSave,
                Source = "default_store_icon",
                PlaceholderImageName = "default_store_icon",
                FailedLoadedImageName = "default_store_icon"
            };
            
            // Because the binding uses this as its source, it follows Logo whatever the
            // BindingContext is. The default icon stays in place until a URL loads, and it comes
            // back if loading fails.
            logoImage.SetBinding(CacheImage.ImageUrlProperty,
                new Binding(nameof(Logo), source: this));
            
            // A 54 circle with radius 27 extends 2 units past the 50 logo circle on each side, so
            // its 2-thick border forms a ring just outside the logo.
            _highlightedArea = new PancakeView()
            {
                WidthRequest = 54,
                HeightRequest = 54,
                CornerRadius = 27,
                BorderThickness = 2,
                BackgroundColor = Color.Transparent,
                IsVisible = false
            };
            
            // A dynamic resource lets the border colour follow any later change to that resource.
            _highlightedArea.SetDynamicResource(PancakeView.BorderColorProperty,
                "DynamicMainBlueColor");
            
            PancakeView imageAreaControl = new PancakeView()
            {
                WidthRequest = 50,
                HeightRequest = 50,
                CornerRadius = 25,
                BorderColor = Color.FromHex("#80ECECEC"),
                BorderThickness = 0.5f,
                BackgroundColor = Color.White,
                HasShadow = true,
                PointShadowOffset = new Point(0, 3),
                ShadowCornerRadius = 4,
                ShadowColor = Color.Black,
                ShadowOpacity = 0.10f,
                Content = logoImage
            };
            
            // The translation moves the badge 4 right and 4 up, past the layout's top-right
            // corner.
            BadgeControl badgeControl = new BadgeControl
            {
                TranslationX = 4,
                TranslationY = -4
            };
            
            badgeControl.SetDynamicResource(BackgroundColorProperty,
                "DynamicMainBlueColor");
            
            badgeControl.SetBinding(Button.TextProperty,
                new Binding(nameof(BadgeText), source: this));

            // The badge's visibility comes from BadgeText via the converter, separately from its
            // text binding.
            badgeControl.SetBinding(IsVisibleProperty, new Binding(nameof(BadgeText), 
                source: this,
                converter: new StringIsNotNullConverter()));
            
            // Children added earlier draw underneath later ones, so the ring sits behind the image
            // circle. A proportional position of 0.5 centres each child, while the sizes stay
            // absolute.
            Children.Add(_highlightedArea, new Rectangle(0.5, 0.5, 54, 54), AbsoluteLayoutFlags.PositionProportional);
            Children.Add(imageAreaControl, new Rectangle(0.5, 0.5, 50, 50), AbsoluteLayoutFlags.PositionProportional);
            // A position of (1, 0) anchors the badge at the top-right, and -1 sizes let it use its
            // own requested size.
            Children.Add(badgeControl, new Rectangle(1, 0, -1, -1), AbsoluteLayoutFlags.PositionProportional);
        }
    }
}
