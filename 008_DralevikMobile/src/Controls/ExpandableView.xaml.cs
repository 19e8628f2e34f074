/*
 * A collapsible section control: a stack holding a tappable rounded header (icon, title, optional
 * right-hand view) above a content area that is shown only while expanded. Tapping the header
 * flips IsExpanded. Its change callback then restyles the title and header background, shows or
 * hides the content and swaps the icon, after which Tapped is raised and SelectCommand is run.
 * Each other bindable property with a callback routes through a static handler to one small update
 * method that touches a single child view. The constructor builds the header and content views
 * first, because Content, RightHeaderContent and every update method dereference those fields.
 */
using System;
using System.Windows.Input;
using Dralevik.Mobile.Helpers;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    public class ExpandableView : StackLayout
    {
        /// <summary>
        /// Used both as the ContentHeight default and as the content's initial HeightRequest. The
        /// change callback does not fire for a default value, so without the second use the content
        /// area would start with no height request.
        /// </summary>
        private const double DEFAULT_CONTENT_HEIGHT = 200;
        public const int HEADER_HEIGHT = 52;

        /// <summary>
        /// Field initializers run for each instance, so every ExpandableView looks these styles up
        /// from the application resources when it is constructed.
        /// </summary>
        private readonly Style ACTIVE_TEXT_STYLE = ResourcesHelper.GetResource<Style>("SemiBoldMainBlueTextColorLabelStyle");
        private readonly Style INACTIVE_TEXT_STYLE = ResourcesHelper.GetResource<Style>("SemiBoldSecondaryTextColorLabelStyle");
        private readonly Color INACTIVE_CONTROL_COLOR = Color.Transparent;

        private PancakeView _header;
        private ContentView _content;
        private ContentView _rightHeaderContent;
        private Label _titleLabel;
        private Image _icon;

        public event EventHandler Tapped;

        #region Bindable Properties

        /// <summary>
        /// Defaults to false, and the callback does not run for that default. The collapsed look
        /// therefore comes from the initial values set in InitializeHeader and InitializeContent,
        /// which must stay consistent with it.
        /// </summary>
        public static readonly BindableProperty IsExpandedProperty =
            BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(ExpandableView), propertyChanged: OnExpandedChanged, defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(ExpandableView), propertyChanged: OnTitleChanged, defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty ContentHeightProperty =
            BindableProperty.Create(nameof(ContentHeight), typeof(double), typeof(ExpandableView), DEFAULT_CONTENT_HEIGHT, propertyChanged: OnContentHeightChanged, defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty ActiveIconProperty =
            BindableProperty.Create(nameof(ActiveIcon), typeof(ImageSource), typeof(ExpandableView), propertyChanged: OnActiveIconChanged, defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty InactiveIconProperty =
            BindableProperty.Create(nameof(InactiveIcon), typeof(ImageSource), typeof(ExpandableView), propertyChanged: OnInactiveIconChanged, defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty SelectCommandProperty =
            BindableProperty.Create(nameof(SelectCommand), typeof(ICommand), typeof(ExpandableView), defaultBindingMode: BindingMode.OneWay);

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public double ContentHeight
        {
            get => (double)GetValue(ContentHeightProperty);
            set => SetValue(ContentHeightProperty, value);
        }

        public ImageSource ActiveIcon
        {
            get => (ImageSource)GetValue(ActiveIconProperty);
            set => SetValue(ActiveIconProperty, value);
        }

        public ImageSource InactiveIcon
        {
            get => (ImageSource)GetValue(InactiveIconProperty);
            set => SetValue(InactiveIconProperty, value);
        }

        public ICommand SelectCommand
        {
            get => (ICommand)GetValue(SelectCommandProperty);
            set => SetValue(SelectCommandProperty, value);
        }

        /// <summary>
        /// Forwards to the inner content container, so an assigned view is hidden along with the
        /// collapsed area and sits inside a box whose HeightRequest is ContentHeight.
        /// </summary>
        public new View Content
        {
            get => _content.Content;
            set => _content.Content = value;
        }

        /// <summary>
        /// Forwards to a container that fills and expands to the right of the title, taking the
        /// remaining header width.
        /// </summary>
        public View RightHeaderContent
        {
            get => _rightHeaderContent.Content;
            set => _rightHeaderContent.Content = value;
        }

        #endregion

        #region Constructors

        public ExpandableView()
        {
            // Zero spacing keeps the content directly under the header. Header-then-content order
            // puts the header on top.
            Spacing = 0;

            InitializeHeader();
            InitializeContent();
        }

        #endregion

        #region Methods

        private void InitializeHeader()
        {
            // Setting both the height request and the minimum to HEADER_HEIGHT pins the header at
            // 52 units. The constant is public, so other code can size around it.
            _header = new PancakeView
            {
                BorderThickness = 0,
                MinimumHeightRequest = HEADER_HEIGHT,
                HeightRequest = HEADER_HEIGHT,
                CornerRadius = 10,
                BackgroundColor = INACTIVE_CONTROL_COLOR
            };

            var mainStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 10,
                Margin = new Thickness(20, 0)
            };

            _header.Content = mainStackLayout;

            _icon = new Image
            {
                WidthRequest = 20,
                HeightRequest = 20,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            mainStackLayout.Children.Add(_icon);

            _titleLabel = new Label
            {
                Style = INACTIVE_TEXT_STYLE,
                FontSize = 16,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            mainStackLayout.Children.Add(_titleLabel);

            _rightHeaderContent = new ContentView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            mainStackLayout.Children.Add(_rightHeaderContent);

            // The recognizer sits on the whole header, so taps on the icon, title or right-hand
            // content all toggle the view.
            _header.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(OnHeaderTappedCommand)
            });

            Children.Add(_header);
        }

        private void InitializeContent()
        {
            _content = new ContentView
            {
                IsVisible = false,
                BackgroundColor = Color.Yellow,
                HeightRequest = DEFAULT_CONTENT_HEIGHT
            };
            Children.Add(_content);
        }

        private static void OnExpandedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The static callbacks that BindableProperty requires only forward to the instance,
            // ignoring the old and new values and reading the current property instead.
            if (bindable is ExpandableView expandableView)
                expandableView.UpdateState();
        }

        private static void OnTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is ExpandableView expandableView)
                expandableView.UpdateTitle();
        }

        private static void OnContentHeightChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is ExpandableView expandableView)
                expandableView.UpdateContentHeight();
        }

        private static void OnActiveIconChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is ExpandableView expandableView)
                expandableView.UpdateActiveIcon();
        }

        private static void OnInactiveIconChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is ExpandableView expandableView)
                expandableView.UpdateInactiveIcon();
        }

        private void UpdateTitle()
        {
            _titleLabel.Text = Title;
        }

        private void UpdateState()
        {
            // Every visual aspect of the state is recomputed from IsExpanded here, so one call
            // fully syncs the header, content and icon.
            _titleLabel.Style = IsExpanded ? ACTIVE_TEXT_STYLE : INACTIVE_TEXT_STYLE;

            if (IsExpanded)
                _header.SetDynamicResource(BackgroundColorProperty, "DynamicLightBlueColor");
            else
                _header.BackgroundColor = INACTIVE_CONTROL_COLOR;

            _content.IsVisible = IsExpanded;

            // For example, expanding shows ActiveIcon and collapsing shows InactiveIcon. A null
            // for the chosen icon leaves the image empty.
            _icon.Source = IsExpanded ? ActiveIcon : InactiveIcon;
        }

        private void UpdateContentHeight()
        {
            _content.HeightRequest = ContentHeight;
        }

        private void UpdateActiveIcon()
        {
            // Applied only when it matches the current state, so changing ActiveIcon while
            // collapsed does not replace the visible icon. The new value is picked up by
            // UpdateState on the next expand.
            if (IsExpanded)
                _icon.Source = ActiveIcon;
        }

        private void UpdateInactiveIcon()
        {
            // Because IsExpanded starts false, setting InactiveIcon initially is what first gives
            // the image a source.
            if (!IsExpanded)
                _icon.Source = InactiveIcon;
        }

        private void OnHeaderTappedCommand()
        {
            // Setting the property runs OnExpandedChanged and UpdateState synchronously, so the
            // header is already restyled when the notifications below fire.
            IsExpanded = !IsExpanded;

            // Tapped handlers and SelectCommand both observe the already toggled IsExpanded.
            // Execute is called directly with a null parameter.
            Tapped?.Invoke(this, EventArgs.Empty);
            SelectCommand?.Execute(null);
        }

        #endregion
    }
}
