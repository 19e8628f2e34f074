/*
 * A compiled XAML view for empty search results that exposes a bindable animation name and gives
 * its AnimationView element a fixed square size.
 */
using Lottie.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmptySearchView : ContentView
    {
        /// <summary>
        /// No default value is given, so AnimationName reads null until it is set or bound.
        /// </summary>
        public static readonly BindableProperty AnimationNameProperty =
            BindableProperty.Create(nameof(AnimationName), typeof(string), typeof(EmptySearchView));

        public string AnimationName
        {
            get => (string)GetValue(AnimationNameProperty);
            set => SetValue(AnimationNameProperty, value);
        }

        public EmptySearchView()
        {
            InitializeComponent();

            // This must follow InitializeComponent, because the XAML-generated AnimationView field
            // is only assigned once the markup has loaded.
            AnimationView.WidthRequest = AnimationView.HeightRequest = 65;
        }
    }
}
