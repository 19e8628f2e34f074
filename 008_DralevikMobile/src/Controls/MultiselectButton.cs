/*
 * Builds a tappable tile with an icon above a one-line title, laid over a rounded highlight that
 * flashes when tapped. The child views are created once in the constructor, and the bindable
 * properties then push later values into them through their change callbacks. Any change to
 * Command or CommandParameter replaces the tap recognizer, so the one attached always holds the
 * latest pair. The device's bottom safe-area inset sets both the highlight's bottom margin and how
 * high the icon and title sit.
 */
using System.Windows.Input;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Services;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Controls
{
    public class MultiselectButton : AbsoluteLayout
    {
        /// <summary>
        /// CommandProperty and CommandParameterProperty share OnCommandPropertyChanged, because
        /// each new recognizer copies both values when it is built.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(MultiselectButton), null, BindingMode.OneWay, null, OnCommandPropertyChanged);

        public static readonly BindableProperty ButtonImageSourceProperty = BindableProperty.Create(nameof(ButtonImageSource), typeof(string), typeof(MultiselectButton), string.Empty, BindingMode.OneWay, null, OnButtonImageSourcePropertyChanged);

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(MultiselectButton), null, BindingMode.OneWay, null, OnCommandPropertyChanged);

        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(MultiselectButton), string.Empty, BindingMode.OneWay, null, OnTitlePropertyChanged);

        private BoxView _selectedBackground;
        protected Image Icon;
        protected Label TitleLabel;

        protected StackLayout StackLayout;

        protected TapGestureRecognizer TapGestureRecognizer;

        /// <summary>
        /// Resolves the device service again on every read instead of caching the inset.
        /// </summary>
        protected Thickness SafeArea => DependencyService.Container.Resolve<IDeviceInfoService>().GetSafeArea();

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

        public string ButtonImageSource
        {
            get => (string)GetValue(ButtonImageSourceProperty);
            set => SetValue(ButtonImageSourceProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public MultiselectButton()
        {
            // Runs before any bindable property is set, so the image source and text start from
            // the empty-string defaults and only change later through the change callbacks.
            InitButton();
            Margin = new Thickness(0);
            Padding = new Thickness(0);
        }

        protected virtual void InitButton()
        {
            // A device with a bottom inset, for example 34, gets a 20-unit bottom margin on the
            // highlight, and a device with an inset of 0 gets none.
            int offsetBottom = DependencyService.Container.Resolve<IDeviceInfoService>().GetSafeArea().Bottom > 0 ? 20 : 0;
            _selectedBackground = new BoxView
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                BackgroundColor = ResourcesHelper.GetResource<Color>("Blue2Color"),
                CornerRadius = 6,
                Opacity = 0,
                Margin = new Thickness(0, 0, 0, offsetBottom)
            };

            Icon = new Image
            {
                WidthRequest = 20,
                HeightRequest = 20,
                Source = ButtonImageSource,
            };

            StackLayout = new StackLayout
            {
                Spacing = 5
            };

            TitleLabel = new Label
            {
                FontSize = 12,
                Style = ResourcesHelper.GetResource<Style>("RegularWhiteTextColorLabelStyle"),
                Text = Title,
                VerticalTextAlignment = TextAlignment.End,
                MaxLines = 1,
                LineBreakMode = LineBreakMode.TailTruncation
            };

            StackLayout.Children.Add(Icon);
            StackLayout.Children.Add(TitleLabel);

            Children.Add(_selectedBackground);
            Children.Add(StackLayout);

            // Centers the stack horizontally. Its vertical anchor is 0.5 without a bottom inset
            // and 0.3 with one, which lifts it above the inset area. Its size comes from its
            // content.
            SetLayoutBounds(StackLayout, new Rectangle(0.5, SafeArea.Bottom == 0 ? 0.5 : 0.3, AutoSize, AutoSize));
            SetLayoutFlags(StackLayout, AbsoluteLayoutFlags.PositionProportional);
            SetLayoutBounds(_selectedBackground, new Rectangle(0.5, 0.5, 1, 1));
            // With every value proportional, the 1 by 1 bounds make the highlight fill the whole
            // layout.
            SetLayoutFlags(_selectedBackground, AbsoluteLayoutFlags.All);
        }

        private static void OnTitlePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var reflectionSwitch = (MultiselectButton)bindable;
            reflectionSwitch.UpdateTitle();
        }

        private static void OnCommandPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var reflectionSwitch = (MultiselectButton)bindable;
            reflectionSwitch.UpdateCommandProperty();
        }

        private static void OnButtonImageSourcePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var reflectionSwitch = (MultiselectButton)bindable;

            reflectionSwitch.UpdateImageSourceButton();
        }

        private void UpdateCommandProperty()
        {
            // The old recognizer is removed first, so repeated property changes never stack
            // several tap handlers.
            if (TapGestureRecognizer != null)
            {
                GestureRecognizers.Remove(TapGestureRecognizer);
            }

            TapGestureRecognizer = new TapGestureRecognizer
            {
                Command = Command,
                CommandParameter = CommandParameter
            };
            // Each tap shows the highlight at full opacity and then fades it back to invisible.
            // The command itself runs through the recognizer's Command.
            TapGestureRecognizer.Tapped += async (sender, args) =>
            {
                _selectedBackground.Opacity = 1;
                await _selectedBackground.FadeTo(0);
            };
            GestureRecognizers.Add(TapGestureRecognizer);
        }

        protected void UpdateImageSourceButton()
        {
            // Icon is never null here, since it is assigned in InitButton before any callback can
            // fire.
            Icon.Source = ButtonImageSource;
        }

        private void UpdateTitle()
        {
            // Guards the case where Title changes before InitButton has created the label.
            if (TitleLabel != null)
            {
                TitleLabel.Text = Title;
            }
        }
    }
}
