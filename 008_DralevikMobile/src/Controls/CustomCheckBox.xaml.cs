/*
 * A tappable image that acts as a check box: it keeps a two-way bindable IsChecked flag and shows
 * EnableImageSource when it is true and DisableImageSource when it is false. Every change to any
 * of those three properties, whether from a binding, XAML or a tap, ends in UpdateCheckBoxImages,
 * which is the only place the Image element's Source is set.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomCheckBox : ContentView
    {
        /// <summary>
        /// Defaults to false and binds two-way, so a tap that flips the flag is pushed back to the
        /// bound source; its change callback redraws the image.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create("IsChecked",
                typeof(bool),
                typeof(CustomCheckBox),
                default(bool),
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: IsCheckedPropertyChanged);

        /// <summary>
        /// Command and CommandParameter are stored as bindable values only; nothing in this class
        /// reads them.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create("Command",
                typeof(ICommand),
                typeof(CustomCheckBox),
                null,
                BindingMode.TwoWay);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create("CommandParameter",
                typeof(object),
                typeof(CustomCheckBox),
                null,
                BindingMode.TwoWay);

        /// <summary>
        /// Both image properties redraw on change, so the right picture appears whatever order XAML
        /// assigns IsChecked and the two sources in.
        /// </summary>
        public static readonly BindableProperty EnableImageSourceProperty =
            BindableProperty.Create("EnableImageSource",
                typeof(ImageSource),
                typeof(CustomCheckBox),
                default(ImageSource),
                BindingMode.TwoWay,
                propertyChanged: EnableImageSourcePropertyChanged);

        public static readonly BindableProperty DisableImageSourceProperty =
            BindableProperty.Create("DisableImageSource",
                typeof(ImageSource),
                typeof(CustomCheckBox),
                default(ImageSource),
                BindingMode.TwoWay,
                propertyChanged: DisableImageSourcePropertyChanged);

        /// <summary>
        /// Each static callback checks the bindable's type before redrawing; any other
        /// BindableObject is ignored.
        /// </summary>
        private static void EnableImageSourcePropertyChanged(BindableObject bindable, object oldvalue,
            object newvalue)
        {
            if (bindable is CustomCheckBox customCheckBox)
                customCheckBox.UpdateCheckBoxImages();
        }

        private static void DisableImageSourcePropertyChanged(BindableObject bindable, object oldvalue,
            object newvalue)
        {
            if (bindable is CustomCheckBox customCheckBox)
                customCheckBox.UpdateCheckBoxImages();
        }

        private static void IsCheckedPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is CustomCheckBox customCheckBox)
                customCheckBox.UpdateCheckBoxImages();
        }

        public CustomCheckBox()
        {
            InitializeComponent();
        }

        public bool IsChecked
        {
            get => (bool) GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand) GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public ImageSource EnableImageSource
        {
            get => (ImageSource) GetValue(EnableImageSourceProperty);
            set => SetValue(EnableImageSourceProperty, value);
        }

        public ImageSource DisableImageSource
        {
            get => (ImageSource) GetValue(DisableImageSourceProperty);
            set => SetValue(DisableImageSourceProperty, value);
        }

        /// <summary>
        /// Inverts the current state, for example false to true, then redraws so the image matches
        /// the new value at once.
        /// </summary>
        private void TappedHandler(object sender, EventArgs e)
        {
            IsChecked = !IsChecked;
            UpdateCheckBoxImages();
        }

        /// <summary>
        /// True selects EnableImageSource and false selects DisableImageSource; if the selected
        /// source is unset, Source becomes null.
        /// </summary>
        private void UpdateCheckBoxImages()
        {
            Image.Source = IsChecked ? EnableImageSource : DisableImageSource;
        }
    }
}
