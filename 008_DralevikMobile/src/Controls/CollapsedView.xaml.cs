/*
 * Builds a tappable header that expands or collapses a content area below it, with a fade and an
 * arrow swap. A 52-unit header row holds a rounded button with an icon and a title, overlaid by
 * two arrow images. A second row of Auto height holds the content. Tapping the header disables it,
 * runs the matching animation, flips the shared _isCollapsed flag and passes the new flag to
 * Command; the animation's finished callback re-enables the header. Title and icon changes reach
 * the header controls through change callbacks, which read _isCollapsed to pick the icon shown.
 */
using System.ComponentModel;
using System.Windows.Input;
using Dralevik.Mobile.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Dralevik.Mobile.Controls
{
    public class CollapsedView : Grid
    {
        #region Constants

        /// <summary>
        /// Keys of dynamic resources for the header background: the active key is applied while
        /// expanded, the inactive key while collapsed.
        /// </summary>
        private const string ACTIVE_CONTROL_COLOR_SOURCE = "DynamicLightBlueColor";
        private const string INACTIVE_CONTROL_COLOR_SOURCE = "DynamicInactiveWithAlphaColor";
        /// <summary>
        /// Names under which Commit registers each animation on this view.
        /// </summary>
        private const string EXPAND_ANIMATION_NAME = "EXPAND_ANIMATION_NAME";
        private const string COLLAPSE_ANIMATION_NAME = "COLLAPSE_ANIMATION_NAME";

        /// <summary>
        /// Label styles looked up once in the constructor; ChangeHeaderControlsState swaps between
        /// them on each toggle.
        /// </summary>
        private readonly Style _inactiveTextStyle;

        private readonly Style _activeTextStyle;

        #endregion

        #region Fields

        private Label _titleLabel;
        private Image _expandArrowIcon;
        private Image _collapseArrowIcon;
        private Image _collapsedControlIcon;
        private PancakeView _headerButton;
        /// <summary>
        /// Wrapper placed in row 1. The public Content property reads and writes its Content, so
        /// the hosted view stays hidden and transparent until the first expand.
        /// </summary>
        private readonly ContentView _collapsedContent;

        /// <summary>
        /// True while collapsed. The icon update callbacks read it, and OnHeaderClicked flips it
        /// after starting an animation.
        /// </summary>
        private bool _isCollapsed;

        #endregion

        #region Bindable Properties

        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string),
                typeof(CollapsedView),
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnTitleChanged);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public static readonly BindableProperty ActiveIconProperty =
            BindableProperty.Create(nameof(ActiveIcon), typeof(string),
                typeof(CollapsedView),
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnActiveIconChanged);

        public string ActiveIcon
        {
            get => (string)GetValue(ActiveIconProperty);
            set => SetValue(ActiveIconProperty, value);
        }

        /// <summary>
        /// Executed after each toggle with the new collapsed state as its parameter: true after
        /// collapsing, false after expanding.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command),
                typeof(ICommand), typeof(CollapsedView));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter),
                typeof(object), typeof(CollapsedView));

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public static readonly BindableProperty InactiveIconProperty =
            BindableProperty.Create(nameof(InactiveIcon),
                typeof(string), typeof(CollapsedView),
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnInactiveIconChanged);

        public string InactiveIcon
        {
            get => (string)GetValue(InactiveIconProperty);
            set => SetValue(InactiveIconProperty, value);
        }

        /// <summary>
        /// Not a bindable property; it forwards to the inner ContentView, so setting it replaces
        /// the hosted view without touching the header.
        /// </summary>
        public View Content
        {
            get => _collapsedContent.Content;
            set => _collapsedContent.Content = value;
        }

        #endregion

        public CollapsedView()
        {
            // The styles must be loaded before InitHeader, because the title label is created with
            // _inactiveTextStyle.
            _inactiveTextStyle = ResourcesHelper.GetResource<Style>("SemiBoldPrimaryTextColorLabelStyle");
            _activeTextStyle = ResourcesHelper.GetResource<Style>("SemiBoldMainBlueTextColorLabelStyle");

            // Starting collapsed lets UpdateInactiveIcon apply an InactiveIcon that is set or
            // bound early. ActiveIcon is held back until the first expand.
            _isCollapsed = true;

            // Row 0 is fixed at 52 to match the header button's HeightRequest. Row 1 sizes to the
            // content, which takes no space while IsVisible is false.
            RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition {Height = new GridLength(52, GridUnitType.Absolute)},
                new RowDefinition {Height = GridLength.Auto}
            };

            InitHeader();

            _collapsedContent = new ContentView
            {
                Padding = 0,
                Opacity = 0,
                IsVisible = false
            };

            // The header button and both arrows share cell (0,0) and overlap. The arrows are added
            // after the button, and because they are InputTransparent, taps on them reach the
            // button.
            Children.Add(_headerButton);
            Children.Add(_collapseArrowIcon);
            Children.Add(_expandArrowIcon);
            Children.Add(_collapsedContent, 0, 1);
        }

        private void InitHeader()
        {
            // Shown while collapsed, at full opacity with no rotation; expanding turns it to -180
            // degrees and fades it out.
            _expandArrowIcon = new Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 12,
                WidthRequest = 12,
                InputTransparent = true,
                Margin = new Thickness(0, 0, 20, 0)
            };
            _expandArrowIcon.SetDynamicResource(Image.SourceProperty, "DynamicExpandArrowImageName");

            // Starts at 180 degrees and invisible, matching the animation's values at delta 0, so
            // the first expand turns it to 0 and fades it in.
            _collapseArrowIcon = new Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 12,
                WidthRequest = 12,
                Rotation = 180,
                Opacity = 0,
                InputTransparent = true,
                Margin = new Thickness(0, 0, 20, 0)
            };
            _collapseArrowIcon.SetDynamicResource(Image.SourceProperty, "DynamicCollapseArrowImageName");

            _titleLabel = new Label
            {
                Style = _inactiveTextStyle,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.TailTruncation,
                FontSize = 14
            };

            _collapsedControlIcon = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                WidthRequest = 20,
                HeightRequest = 20
            };

            var buttonContent = new StackLayout
            {
                Spacing = 10,
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Start,
                Children = {_collapsedControlIcon, _titleLabel}
            };

            // The right padding of 40 leaves room for the 12-wide arrows, which sit 20 from the
            // right edge of the same cell.
            _headerButton = new PancakeView
            {
                Padding = new Thickness(20, 0, 40, 0),
                HeightRequest = 52,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HasShadow = false,
                CornerRadius = 10
            };
            _headerButton.SetDynamicResource(VisualElement.BackgroundColorProperty, INACTIVE_CONTROL_COLOR_SOURCE);
            _headerButton.Content = buttonContent;
            // The tap recognizer drives toggling. OnHeaderClicked disables the header until the
            // running animation reports that it has ended.
            _headerButton.GestureRecognizers.Add(new TapGestureRecognizer
                {Command = new Command(OnHeaderClicked)});
        }

        #region Bindable Callbacks

        /// <summary>
        /// Static callbacks forward each change to the instance; the type check skips any other
        /// bindable object.
        /// </summary>
        private static void OnTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is CollapsedView collapsed)
            {
                collapsed.UpdateTitle();
            }
        }

        private static void OnActiveIconChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is CollapsedView collapsed)
            {
                collapsed.UpdateActiveIcon();
            }
        }

        private static void OnInactiveIconChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is CollapsedView collapsed)
            {
                collapsed.UpdateInactiveIcon();
            }
        }

        #endregion

        private void UpdateTitle()
        {
            _titleLabel.Text = Title;
        }

        private void UpdateActiveIcon()
        {
            // While collapsed, the active icon is only stored, and ChangeHeaderControlsState
            // applies it on expand. A null or empty value keeps the current image.
            if (_isCollapsed || string.IsNullOrEmpty(ActiveIcon)) return;

            _collapsedControlIcon.Source = (ImageSource)ActiveIcon;
        }

        private void UpdateInactiveIcon()
        {
            // Mirror of UpdateActiveIcon: the inactive icon is applied only while collapsed.
            if (!_isCollapsed || string.IsNullOrEmpty(InactiveIcon)) return;

            _collapsedControlIcon.Source = (ImageSource)InactiveIcon;
        }

        private void OnHeaderClicked(object view)
        {
            // The header stays disabled until CollapseEnded or ExpandEnded re-enables it on the
            // main thread.
            _headerButton.IsEnabled = false;

            if (_isCollapsed)
            {
                ExpandView();
                _isCollapsed = false;
                // The flag is set after the animation starts, so Command receives the new state:
                // false here, true on collapse.
                Command?.Execute(_isCollapsed);
                return;
            }

            CollapseView();
            _isCollapsed = true;
            Command?.Execute(_isCollapsed);
        }

        #region Animations

        private void CollapseView()
        {
            ChangeHeaderControlsState(isCollapsed: true);
            _collapsedContent.IsVisible = false;
            // Same mapping as ExpandView, but delta runs from 1 down to 0. Example: at delta 0.5
            // the content opacity is 0.5, the expand arrow is at -90 degrees and opacity 0.5, and
            // the collapse arrow is at 90 degrees and opacity 0.5. At 0, both arrows are back in
            // their starting state.
            var collapseAnimation = new Animation(delta =>
            {
                _collapsedContent.Opacity = delta;
                _expandArrowIcon.Rotation = -180 * delta;
                _expandArrowIcon.Opacity = 1 - delta;
                _collapseArrowIcon.Rotation = 180 * (1 - delta);
                _collapseArrowIcon.Opacity = delta;
            }, start: 1, end: 0, easing: Easing.CubicOut);

            // 300 ms with a frame every 16 ms gives about 19 frames, after which CollapseEnded
            // runs.
            collapseAnimation.Commit(this,
                name: COLLAPSE_ANIMATION_NAME,
                length: 300,
                rate: 16,
                finished: CollapseEnded);
        }

        private void ExpandView()
        {
            ChangeHeaderControlsState(isCollapsed: false);
            // Made visible first, so row 1 gains its height and the fade-in from opacity 0 can be
            // seen.
            _collapsedContent.IsVisible = true;
            // Delta runs from the default 0 to 1. The content fades in, the expand arrow turns to
            // -180 and fades out, and the collapse arrow turns from 180 to 0 and fades in.
            var expandAnimation = new Animation(delta =>
            {
                _collapsedContent.Opacity = delta;
                _expandArrowIcon.Rotation = -180 * delta;
                _expandArrowIcon.Opacity = 1 - delta;
                _collapseArrowIcon.Rotation = 180 * (1 - delta);
                _collapseArrowIcon.Opacity = delta;
            }, easing: Easing.CubicIn);

            expandAnimation.Commit(this,
                name: EXPAND_ANIMATION_NAME,
                length: 300,
                rate: 16,
                finished: ExpandEnded);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Applies the style, background resource and icon for a state at the start of each
        /// animation. _isCollapsed has not been flipped yet at that point, so the target state is
        /// passed in rather than read from the field.
        /// </summary>
        private void ChangeHeaderControlsState(bool isCollapsed)
        {
            _titleLabel.Style = isCollapsed ? _inactiveTextStyle : _activeTextStyle;
            _headerButton.SetDynamicResource(VisualElement.BackgroundColorProperty,
                isCollapsed ? INACTIVE_CONTROL_COLOR_SOURCE : ACTIVE_CONTROL_COLOR_SOURCE);

            var iconSource = isCollapsed ? InactiveIcon : ActiveIcon;
            // If the new state has no icon, the image currently shown stays.
            if (string.IsNullOrEmpty(iconSource)) return;

            _collapsedControlIcon.Source = (ImageSource)iconSource;
        }

        #endregion

        #region Animation Callbacks

        private void CollapseEnded(double delta, bool finished)
        {
            // Re-enabling changes a UI element, so it is posted to the main thread. It runs
            // whether or not the animation completed.
            Device.BeginInvokeOnMainThread(() => { _headerButton.IsEnabled = true; });
        }

        private void ExpandEnded(double delta, bool finished)
        {
            // Same re-enabling as CollapseEnded, after the expand animation.
            Device.BeginInvokeOnMainThread(() => { _headerButton.IsEnabled = true; });
        }

        #endregion
    }
}
