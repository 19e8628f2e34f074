using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Rounded frame around one or more entries; its border turns pink while IsValid is false.
    /// </summary>
    public class KarmaEntryContainer : PancakeView
    {
        private static readonly Color ValidBorderColor = Color.FromHex("#ECECEC");
        private static readonly Color InvalidBorderColor = Color.FromHex("#FA607D");

        public static readonly BindableProperty IsValidProperty = BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(KarmaEntryContainer), true, propertyChanged: OnIsValidChanged);

        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }

        public KarmaEntryContainer()
        {
            CornerRadius = 5;
            BorderThickness = 1;
            BackgroundColor = Color.White;
            UpdateBorder();
        }

        /// <summary>
        /// Position of this container inside the scroll view's content, found by adding up the
        /// offsets of every parent up to the scroll view.
        /// </summary>
        public (double X, double Y) GetAbsoluteCoordinates(ScrollView scrollView)
        {
            double x = X;
            double y = Y;
            var parent = Parent as VisualElement;

            while (parent != null && parent != scrollView)
            {
                x += parent.X;
                y += parent.Y;
                parent = parent.Parent as VisualElement;
            }

            return (x, y);
        }

        private static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((KarmaEntryContainer)bindable).UpdateBorder();
        }

        private void UpdateBorder()
        {
            BorderColor = IsValid ? ValidBorderColor : InvalidBorderColor;
        }
    }
}
