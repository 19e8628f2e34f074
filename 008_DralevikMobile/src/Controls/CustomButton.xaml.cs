/*
 * A tappable frame that shows an icon and exposes bindable Command, CommandParameter, Image and
 * SquareSize values. Changes to Image and SquareSize are handled in OnPropertyChanged, which
 * pushes them onto the ButtonImage element declared in the XAML. Image is turned into an image
 * source through one SkiaIconSourceExtension, created in the constructor and reused for every
 * later change.
 */
using System.Runtime.CompilerServices;
using System.Windows.Input;

using Dralevik.Mobile.Extensions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomButton : Frame
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(CustomButton));

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(CustomButton));

        public static readonly BindableProperty ImageProperty = BindableProperty.Create("Image", typeof(string), typeof(CustomButton));

        public static readonly BindableProperty SquareSizeProperty = BindableProperty.Create("SquareSize", typeof(int), typeof(CustomButton));

        private readonly SkiaIconSourceExtension _imageExtension;

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public string Image
        {
            get => (string)GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }

        public int SquareSize
        {
            get => (int)GetValue(SquareSizeProperty);
            set => SetValue(SquareSizeProperty, value);
        }

        public CustomButton()
        {
            InitializeComponent();

            _imageExtension = new SkiaIconSourceExtension();
        }

        /// <summary>
        /// The base call runs first so the bindable property system and any bindings see the
        /// change. After that, only Image and SquareSize update the inner image.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == ImageProperty.PropertyName)
            {
                _imageExtension.Source = Image;
                // ProvideValue is called with no service provider, and its result is cast to
                // string before it is assigned.
                ButtonImage.Source = (string)_imageExtension.ProvideValue(null);
            }
            else if (propertyName == SquareSizeProperty.PropertyName)
            {
                // Width and height always get the same value, so the icon stays square; for
                // example, SquareSize 24 requests a 24 by 24 image.
                ButtonImage.WidthRequest = ButtonImage.HeightRequest = SquareSize;
            }
        }
    }
}
