/*
 * Draws a white horizontal bar with a back arrow and a one-line title, bound by name to the
 * binding context's GoBackCommand, Title and CanGoBack. When IsBackButtonCanChange turns true, the
 * bar subscribes to the arrow container's property changes so the arrow fades in when it becomes
 * visible and vanishes when hidden. Dispose removes that subscription and saves the arrow's
 * opacity, and the next subscription restores it. This makes subscribe and dispose a repeatable
 * pair rather than a one-time teardown.
 */
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    public class NavigationBar : StackLayout, System.IDisposable
    {
        public static BindableProperty IsBackButtonCanChangeProperty =
         BindableExtensions.Create<bool, NavigationBar>(nameof(IsBackButtonCanChange), null, BindingMode.OneWay, IsBackButtonCanChangePropertyChanged);

        public bool IsBackButtonCanChange
        {
            get => (bool)GetValue(IsBackButtonCanChangeProperty);
            set => SetValue(IsBackButtonCanChangeProperty, value);
        }

        private bool _isSubscribed;
        private double _previousBackButtonOpacity;
        private readonly Label _titleLabel;
        private readonly ContentView _backButtonContentView;
        private readonly Image _backButtonImage;

        public NavigationBar()
        {
            Orientation = StackOrientation.Horizontal;
            BackgroundColor = Color.White;
            Spacing = 10;
            HeightRequest = 60;
            Padding = new Thickness(20, 10, 20, 10);

            _backButtonImage = new Image
            {
                WidthRequest = 10,
                HeightRequest = 20,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            // As a dynamic resource, the arrow image follows later changes to the resource named
            // by the constant.
            _backButtonImage.SetDynamicResource(Image.SourceProperty, AppConstants.DynamicBackArrowImageName);

            _backButtonContentView = new ContentView
            {
                WidthRequest = 20,
                Content = _backButtonImage,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            var tapGestureRecognizer = new TapGestureRecognizer();
            // A tap runs the binding context's GoBackCommand with no parameter.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "GoBackCommand");
            _backButtonContentView.GestureRecognizers.Add(tapGestureRecognizer);

            _titleLabel = new Label
            {
                Style = ResourcesHelper.GetResource<Style>("SemiBoldPrimaryTextColorLabelStyle"),
                FontSize = DeviceExtensions.OnPlatform(18, 17),
                MaxLines = 1,
                LineBreakMode = LineBreakMode.MiddleTruncation,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                AutomationId = AutomationIdConstants.TabTitleLabel
            };

            Children.Add(_backButtonContentView);
            Children.Add(_titleLabel);

            _titleLabel.SetBinding(Label.TextProperty, "Title");
            // The arrow's visibility comes from CanGoBack, and each change to it raises the
            // PropertyChanged event handled below.
            _backButtonContentView.SetBinding(IsVisibleProperty, "CanGoBack");
        }

        private static void IsBackButtonCanChangePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is NavigationBar navigationBar)
            {
                navigationBar.UpdateBackButtonSubscribe();
            }
        }

        public void UpdateBackButtonSubscribe()
        {
            // Only the false-to-subscribed step happens here. Setting the property back to false
            // leaves an existing subscription in place until Dispose.
            if (IsBackButtonCanChange && !_isSubscribed)
            {
                // Both branches yield the saved opacity, which is 0 before the first Dispose. The
                // arrow therefore starts hidden until a visibility change fades it in.
                _backButtonImage.Opacity = _previousBackButtonOpacity != 0 ? _previousBackButtonOpacity : 0;
                _isSubscribed = true;
                _backButtonContentView.PropertyChanged += OnBackButtonPropertyChanged;
            }
        }

        /// <summary>
        /// The async void handler lets the fade run without blocking the property notification.
        /// </summary>
        private async void OnBackButtonPropertyChanged(object o, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsVisible")
            {
                if (_backButtonContentView.IsVisible)
                {
                    await _backButtonImage.FadeTo(1);
                }
                else
                {
                    // A zero length hides the arrow at once, while showing it uses a
                    // default-length fade.
                    await _backButtonImage.FadeTo(0, 0);
                }
            }
        }

        public void Dispose()
        {
            if (_isSubscribed)
            {
                // The current opacity is saved so the next UpdateBackButtonSubscribe can restore
                // it.
                _previousBackButtonOpacity = _backButtonImage.Opacity;
                _isSubscribed = false;
                _backButtonContentView.PropertyChanged -= OnBackButtonPropertyChanged;
            }
        }
    }
}
