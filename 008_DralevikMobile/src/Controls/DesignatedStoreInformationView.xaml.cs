/*
 * Displays a title, a description and a tappable read-more label inside a card whose width depends
 * on the device screen. Callers set the bindable properties, and the constructor binds each child
 * element back to those properties on this control, so values flow from the owning page into the
 * labels and the gesture. Tapping the read-more label runs SeeMoreCommand with CommandParameter.
 * The card width is computed once, when the control is constructed.
 */
using System.Windows.Input;

using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Services;

using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    public partial class DesignatedStoreInformationView : PancakeView
    {
        /// <summary>
        /// Fraction of the padded screen width given to the card. The padding is removed from both
        /// sides before this fraction is applied.
        /// </summary>
        private const double MAIN_QUESTION_WIDTH_COEFFICIENT = 0.76;
        private const int MAIN_LAYOUT_PADDING = 20;

        /// <summary>
        /// Each bindable property is registered through the project's BindableExtensions helper
        /// with one-way binding. The public property of the same name only reads or writes that
        /// entry.
        /// </summary>
        public static readonly BindableProperty SeeMoreCommandProperty =
            BindableExtensions.Create<ICommand, DesignatedStoreInformationView>(nameof(SeeMoreCommand), null, BindingMode.OneWay, null);

        public static readonly BindableProperty CommandParameterProperty =
            BindableExtensions.Create<object, DesignatedStoreInformationView>(nameof(CommandParameter), null, BindingMode.OneWay, null);

        public static readonly BindableProperty TitleProperty =
            BindableExtensions.Create<string, DesignatedStoreInformationView>(nameof(Title), null, BindingMode.OneWay, null);

        public static readonly BindableProperty DescriptionProperty =
            BindableExtensions.Create<string, DesignatedStoreInformationView>(nameof(Description), null, BindingMode.OneWay, null);

        public static readonly BindableProperty IsVisibleReadMoreButtonProperty =
            BindableExtensions.Create<bool, DesignatedStoreInformationView>(nameof(IsVisibleReadMoreButton), null, BindingMode.OneWay, null);

        public ICommand SeeMoreCommand
        {
            get => (ICommand)GetValue(SeeMoreCommandProperty);
            set => SetValue(SeeMoreCommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public bool IsVisibleReadMoreButton
        {
            get => (bool)GetValue(IsVisibleReadMoreButtonProperty);
            set => SetValue(IsVisibleReadMoreButtonProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        public DesignatedStoreInformationView()
        {
            InitializeComponent();

            // The screen size comes from IDeviceInfoService, resolved from the app's dependency
            // container rather than read from the layout.
            var screenWidth = Services.DependencyService.Container.Resolve<IDeviceInfoService>().GetScreenSize().Width;
            var actualScreenWidth = screenWidth - MAIN_LAYOUT_PADDING * 2;
            // For a 400-wide screen, 400 - 2 × 20 = 360, and 0.76 × 360 = 273.6.
            Container.WidthRequest = MAIN_QUESTION_WIDTH_COEFFICIENT * actualScreenWidth;

            var tapGestureRecognizer = new TapGestureRecognizer();
            ReadMoreLabel.GestureRecognizers.Add(tapGestureRecognizer);

            // These bindings name this control as their source, so they keep working whatever
            // BindingContext the hosting page gives the control.
            tapGestureRecognizer.SetBinding(
                TapGestureRecognizer.CommandProperty,
                new Binding(nameof(SeeMoreCommand), source: this));

            tapGestureRecognizer.SetBinding(
                TapGestureRecognizer.CommandParameterProperty,
                new Binding(nameof(CommandParameter), source: this));

            TitleTextLabel.SetBinding(
                Label.TextProperty,
                new Binding(nameof(Title), source: this));

            DescriptionLabel.SetBinding(
                Label.TextProperty,
                new Binding(nameof(Description), source: this));

            // When IsVisibleReadMoreButton is false, this hides the read-more label and its tap
            // target with it.
            ReadMoreLabel.SetBinding(
                IsVisibleProperty,
                new Binding(nameof(IsVisibleReadMoreButton), source: this));
        }
    }
}
