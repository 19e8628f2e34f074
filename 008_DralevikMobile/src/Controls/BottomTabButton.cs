/*
 * Builds a bottom-bar button as an absolute layout holding an image, a label and a BadgeControl,
 * each bound back to this control's bindable properties, so callers only set Title, BadgeText,
 * IsBadgeVisible and similar on the tab itself. The constructor reads the device safe area first
 * because InitButton, a virtual hook, uses its bottom inset to place the children. Only after that
 * is the title bound and a tap recognizer added that forwards taps to Command. Selection changes
 * go through UpdateTabButtonState, which swaps ButtonImageSource to a dynamic resource and
 * restyles the title through the virtual UpdateIsSelectedState.
 */
using System;
using System.Windows.Input;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces.Services;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Button of the bottom tab bar: an icon, the title under it and a badge at the icon's top
    /// right. Selecting the tab switches the icon to the active image key and the title to the
    /// active style; a tap runs Command with CommandParameter.
    /// </summary>
    public class BottomTabButton : AbsoluteLayout
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(BottomTabButton), null);

        public static readonly BindableProperty ButtonImageSourceProperty = BindableProperty.Create(nameof(ButtonImageSource), typeof(ImageSource), typeof(BottomTabButton), null);

        public static readonly BindableProperty ActiveImageNameKeyProperty = BindableProperty.Create(nameof(ActiveImageNameKey), typeof(string), typeof(BottomTabButton), null);

        public static readonly BindableProperty InactiveImageNameKeyProperty = BindableProperty.Create(nameof(InactiveImageNameKey), typeof(string), typeof(BottomTabButton), null);

        public static readonly BindableProperty BadgeTextProperty = BindableProperty.Create(nameof(BadgeText), typeof(string), typeof(BottomTabButton), null);

        public static readonly BindableProperty BadgeColorProperty = BindableProperty.Create(nameof(BadgeColor), typeof(Color), typeof(BottomTabButton), Color.Red);

        public static readonly BindableProperty IsBadgeVisibleProperty = BindableProperty.Create(nameof(IsBadgeVisible), typeof(bool), typeof(BottomTabButton), false);

        public static readonly BindableProperty IsWarningBadgeProperty = BindableProperty.Create(nameof(IsWarningBadge), typeof(bool), typeof(BottomTabButton), false);

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(BottomTabButton));

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(BottomTabButton));

        /// <summary>
        /// Defaults to true, so the title shows until this is set to false. The callback fires only
        /// when the value actually changes.
        /// </summary>
        public static readonly BindableProperty IsTitleVisibleProperty = BindableProperty.Create(nameof(IsTitleVisible), typeof(bool), typeof(BottomTabButton), true, propertyChanged: OnIsTitleVisibleChanged);

        /// <summary>
        /// Keys of label styles looked up in the application resources through ResourcesHelper: the
        /// first for a selected tab, the second for all others.
        /// </summary>
        private const string ACTIVE_TITLE_STYLE = "SemiBoldMainBlueTextColorLabelStyle";
        private const string INACTIVE_TITLE_STYLE = "RegularSecondaryTextColorLabelStyle";

        /// <summary>
        /// Created only by the base InitButton. After the bindings are made there, it is not
        /// touched again.
        /// </summary>
        private BadgeControl _badge;

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public ImageSource ButtonImageSource
        {
            get => (ImageSource)GetValue(ButtonImageSourceProperty);
            set => SetValue(ButtonImageSourceProperty, value);
        }

        /// <summary>
        /// Resource key of the icon while the tab is selected.
        /// </summary>
        public string ActiveImageNameKey
        {
            get => (string)GetValue(ActiveImageNameKeyProperty);
            set => SetValue(ActiveImageNameKeyProperty, value);
        }

        /// <summary>
        /// Resource key of the icon while the tab is not selected.
        /// </summary>
        public string InactiveImageNameKey
        {
            get => (string)GetValue(InactiveImageNameKeyProperty);
            set => SetValue(InactiveImageNameKeyProperty, value);
        }

        public string BadgeText
        {
            get => (string)GetValue(BadgeTextProperty);
            set => SetValue(BadgeTextProperty, value);
        }

        public Color BadgeColor
        {
            get => (Color)GetValue(BadgeColorProperty);
            set => SetValue(BadgeColorProperty, value);
        }

        public bool IsBadgeVisible
        {
            get => (bool)GetValue(IsBadgeVisibleProperty);
            set => SetValue(IsBadgeVisibleProperty, value);
        }

        /// <summary>
        /// A warning badge shows an exclamation mark instead of BadgeText.
        /// </summary>
        public bool IsWarningBadge
        {
            get => (bool)GetValue(IsWarningBadgeProperty);
            set => SetValue(IsWarningBadgeProperty, value);
        }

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

        public bool IsTitleVisible
        {
            get => (bool)GetValue(IsTitleVisibleProperty);
            set => SetValue(IsTitleVisibleProperty, value);
        }

        /// <summary>
        /// Protected so an override of InitButton can build its own icon and title. TitleLabel may
        /// be left null, which is why every use of it checks for null first.
        /// </summary>
        protected Image Icon { get; set; }

        protected Label TitleLabel { get; set; }

        /// <summary>
        /// Safe-area insets of the device, read once when the button is created.
        /// </summary>
        protected Thickness SafeArea { get; }

        public BottomTabButton()
        {
            // Must run before InitButton, which reads SafeArea.Bottom to choose the vertical
            // positions. SafeArea has no setter, so it keeps this first value for the button's
            // lifetime.
            SafeArea = Services.DependencyService.Container.Resolve<IDeviceInfoService>().GetSafeArea();

            // A virtual call from the constructor: an override in a subclass runs before that
            // subclass's constructor body has run.
            InitButton();

            if (TitleLabel != null)
            {
                // Bound here rather than in InitButton, so a label created by an overriding
                // InitButton also gets the title.
                TitleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
            }

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnTapped;
            GestureRecognizers.Add(tapGestureRecognizer);
        }

        /// <summary>
        /// Moves the icon to the active or inactive image key and updates the look.
        /// </summary>
        public void UpdateTabButtonState(bool isSelected)
        {
            // If the key for the requested state is null or empty, the current icon is kept and
            // only the title style changes.
            var imageKey = isSelected ? ActiveImageNameKey : InactiveImageNameKey;
            if (!string.IsNullOrEmpty(imageKey))
            {
                // A dynamic resource link replaces whatever value ButtonImageSource held. Because
                // Icon.Source is bound to this property, the image follows the resource, including
                // later changes to it.
                SetDynamicResource(ButtonImageSourceProperty, imageKey);
            }

            UpdateIsSelectedState(isSelected);
        }

        /// <summary>
        /// A button placed in the top navigation bar shows its icon only.
        /// </summary>
        public virtual void SetupForNavigationBar()
        {
            // Goes through the IsTitleVisible callback to hide the label. Calling this again
            // changes nothing, since the value is already false.
            IsTitleVisible = false;
        }

        protected virtual void InitButton()
        {
            Icon = new Image
            {
                WidthRequest = 24,
                HeightRequest = 24,
                Aspect = Aspect.AspectFit
            };
            Icon.SetBinding(Image.SourceProperty, new Binding(nameof(ButtonImageSource), source: this));

            TitleLabel = new Label
            {
                FontSize = 10,
                MaxLines = 1,
                HorizontalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.TailTruncation
            };

            // The badge is laid out at the same proportional spot as the icon, then shifted 10
            // units right and 4 up, so it overlaps the icon's top-right corner.
            _badge = new BadgeControl
            {
                TranslationX = 10,
                TranslationY = -4
            };
            _badge.SetBinding(Button.TextProperty, new Binding(nameof(BadgeText), source: this));
            _badge.SetBinding(BackgroundColorProperty, new Binding(nameof(BadgeColor), source: this));
            _badge.SetBinding(IsVisibleProperty, new Binding(nameof(IsBadgeVisible), source: this));
            // Shows the warning look. BadgeControl's callback acts only when the value becomes
            // true; a false value leaves the badge as it is.
            _badge.SetBinding(BadgeControl.IsWarningProperty, new Binding(nameof(IsWarningBadge), source: this));

            // With no bottom safe-area inset the icon and title sit centred in the bar; above a
            // home indicator they move up.
            var iconY = SafeArea.Bottom == 0 ? 0.3 : 0.2;
            // Proportional Y places a child at that fraction of the space left after its own
            // height. For example, in a 60-unit bar with no inset, the 24-unit icon's top sits at
            // (60 − 24) × 0.3 = 10.8.
            var titleY = SafeArea.Bottom == 0 ? 0.85 : 0.6;

            // X 0.5 centres the icon horizontally. The 24 by 24 size is absolute because only the
            // position flags are proportional.
            Children.Add(Icon, new Rectangle(0.5, iconY, 24, 24), AbsoluteLayoutFlags.PositionProportional);
            // Width 1 with WidthProportional makes the title span the whole button, where tail
            // truncation cuts a long title.
            Children.Add(TitleLabel, new Rectangle(0.5, titleY, 1, AutoSize), AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            Children.Add(_badge, new Rectangle(0.5, iconY, AutoSize, AutoSize), AbsoluteLayoutFlags.PositionProportional);

            // Every tab starts with the unselected title style until UpdateTabButtonState is
            // called.
            UpdateIsSelectedState(false);
        }

        protected virtual void ChangeTitleVisibility()
        {
            if (TitleLabel != null)
            {
                TitleLabel.IsVisible = IsTitleVisible;
            }
        }

        /// <summary>
        /// Looks up the style resource again on every call, so the title takes the style's current
        /// definition.
        /// </summary>
        protected virtual void UpdateIsSelectedState(bool newValue)
        {
            if (TitleLabel != null)
            {
                TitleLabel.Style = ResourcesHelper.GetResource<Style>(newValue ? ACTIVE_TITLE_STYLE : INACTIVE_TITLE_STYLE);
            }
        }

        private static void OnIsTitleVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((BottomTabButton)bindable).ChangeTitleVisibility();
        }

        private void OnTapped(object sender, EventArgs e)
        {
            // With no Command, the null-conditional result is null rather than true, so the tap is
            // ignored. A tap is also ignored when CanExecute returns false.
            if (Command?.CanExecute(CommandParameter) == true)
            {
                Command.Execute(CommandParameter);
            }
        }
    }
}
