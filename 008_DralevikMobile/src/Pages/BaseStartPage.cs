/*
 * Start page base that lays a one-time launch animation over a Grid supplied by the subclass. When
 * App.IsAppAnimationShown is false, ShowLaunchAnimationIfNeeded builds a LaunchAnimationView
 * container. The container holds a Lottie AnimationView under a static logo holder, and the method
 * also hides the iOS status bar and adds a tap recognizer. The logo holder hides once the
 * animation loads. When the animation finishes, or the user taps while IsTapToCloseEnable is true,
 * FinishLaunchAnimation fades the container out and then calls OnAnimationEndedAsync. That method
 * sets the shared flag, restores the status bar and removes the container. It also runs from
 * OnDisappearing or the view model's resume action while the container is still present.
 */
using System;
using System.Threading.Tasks;
using Lottie.Forms;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Page = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Pages
{
    public abstract class BaseStartPage : BaseContentPage
    {
        /// <summary>
        /// Handle under which the fade animation is committed on this page.
        /// </summary>
        private const string ANIMATION_NAME = "FADE_ANIMATON";

        /// <summary>
        /// Grid passed to ShowLaunchAnimationIfNeeded. GetLaunchAnimationView searches its
        /// children, so lookups return null while it is unset.
        /// </summary>
        private Grid _mainLayout;

        private AnimationView _launchAnimationView;

        private ContentView _iconHolder;

        private Image _logoIcon;

        private TapGestureRecognizer _closeTapGestureRecognizer;

        /// <summary>
        /// When false, taps on the overlay are ignored and only the animation's own finish closes
        /// it.
        /// </summary>
        protected bool IsTapToCloseEnable { get; set; } = true;

        /// <summary>
        /// Resolved from the container on every access rather than cached.
        /// </summary>
        protected IDeviceInfoService DeviceInfoService => DependencyService.Container.Resolve<IDeviceInfoService>();

        private BaseStartViewModel ViewModel => BindingContext as BaseStartViewModel;

        /// <summary>
        /// Forwards only the safe-area type, so the base constructor uses its default runtime
        /// context.
        /// </summary>
        public BaseStartPage(SaveAreaType saveAreaType = SaveAreaType.AllSides) : base(saveAreaType: saveAreaType)
        {
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (ViewModel != null)
            {
                // Gives the view model a way to end the launch overlay when it signals a resume.
                ViewModel.OnResumeAction = OnResume;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // On Android the logo and animation get the device's screen-height delta as a bottom
            // margin. Both exist only after ShowLaunchAnimationIfNeeded has built the overlay,
            // hence the null checks.
            if (Device.RuntimePlatform == Device.Android)
            {
                if (_logoIcon != null && _launchAnimationView != null)
                {
                    float screenHeightDelta = DeviceInfoService.GetScreenHeightDelta();
                    _logoIcon.Margin = new Thickness(0.5, 0.5, 0, screenHeightDelta);
                    _launchAnimationView.Margin = new Thickness(0, 0, 0, screenHeightDelta);
                }
            }
        }

        protected override async void OnDisappearing()
        {
            base.OnDisappearing();

            // The overlay is removed only if it is still in the grid when the page disappears.
            LaunchAnimationView animationView = GetLaunchAnimationView();
            if (animationView != null)
            {
                await OnAnimationEndedAsync();
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // On X-family devices a Padding change moves the animation by Padding.Top -
            // Padding.Bottom. For example, a top of 44 and a bottom of 34 give a bottom margin of
            // 10.
            if (propertyName == nameof(Padding) && _launchAnimationView != null && DeviceInfoService.IsXFamily())
            {
                _launchAnimationView.Margin = new Thickness(0, 0, 0, Padding.Top - Padding.Bottom);
            }
        }

        private async void OnResume()
        {
            // The lookup and removal run on the main thread because they read and change the
            // layout's children.
            await DeviceExtensions.InvokeOnMainThreadAsync(async () =>
            {
                LaunchAnimationView animationView = GetLaunchAnimationView();
                if (animationView != null)
                {
                    await OnAnimationEndedAsync();
                }
            });
        }

        protected void ShowLaunchAnimationIfNeeded(Grid layout)
        {
            // The grid is stored even when the animation was already shown, so later lookups and
            // removals still have a layout to search.
            _mainLayout = layout;
            
            Size screenSize = DeviceInfoService.GetScreenSize();

            // The shared flag means the overlay is built at most until some start page has
            // finished it once.
            if (!App.IsAppAnimationShown)
            {
                this.On<iOS>()
                    .SetPrefersStatusBarHidden(StatusBarHiddenMode.True);

                _logoIcon = new Image
                                {
                                    HorizontalOptions = LayoutOptions.Center,
                                    VerticalOptions = LayoutOptions.Center,

                                    HeightRequest = 126.5,
                                    WidthRequest = 126.5,

                                    Source  = "ic_splash_circle",
                                    Margin  = new Thickness(0.5, 0.5, 0, 0)
                                };

                // Full-screen holder in the launch background color that shows the logo until the
                // animation loads. It is InputTransparent so taps fall through to the container.
                _iconHolder = new ContentView()
                                {
                                    BackgroundColor = ResourcesHelper.GetResource<Color>("DynamicLaunchBackgroundColor"),
                                    
                                    WidthRequest = screenSize.Width,
                                    HeightRequest = screenSize.Height,

                                    InputTransparent = true,

                                    Content = _logoIcon
                                };

                _launchAnimationView = new AnimationView
                                           {
                                               WidthRequest = 360,
                                               HeightRequest = 360,

                                               Animation = AnimationSourceProvider.LaunchAnimationSource,

                                               VerticalOptions = LayoutOptions.Center,
                                               HorizontalOptions = LayoutOptions.Center,

                                               InputTransparent = true,
                                               
                                               Margin = new Thickness(0, 0, 0, 0)
                                           };
                
                // Both handlers unsubscribe themselves the first time they fire.
                _launchAnimationView.OnAnimationLoaded += OnAnimationLoaded;
                _launchAnimationView.OnFinishedAnimation += OnFinishedAnimation;

                // Proportional bounds (0,0,1,1) with AbsoluteLayoutFlags.All stretch both children
                // over the container. The holder comes second, so it is drawn above the animation.
                // The -80 margin lets the container extend past the grid's edges.
                LaunchAnimationView container = new LaunchAnimationView
                                                    {
                                                        Children =
                                                            {
                                                                { _launchAnimationView, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All },
                                                                { _iconHolder, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All }
                                                            },
									WidthRequest = screenSize.Width,
									HeightRequest = screenSize.Height,
									BackgroundColor = ResourcesHelper.GetResource<Color>("DynamicLaunchBackgroundColor"),
                                                        Padding = 0,
		                                                Margin = new Thickness(-80)
                                                    };

                _closeTapGestureRecognizer = new TapGestureRecognizer();
                _closeTapGestureRecognizer.Tapped += OnTappedTapGestureRecognizer;
                container.GestureRecognizers.Add(_closeTapGestureRecognizer);

                // Placed at cell 0,0 and then spanned over every row and column, so it covers the
                // whole grid.
                _mainLayout.Children.Add(container, 0, 0);

                if (_mainLayout.RowDefinitions.Count > 1)
                {
                    Grid.SetRowSpan(container, _mainLayout.RowDefinitions.Count);
                }

                if (_mainLayout.ColumnDefinitions.Count > 1)
                {
                    Grid.SetColumnSpan(container, _mainLayout.ColumnDefinitions.Count);
                }
            }
        }

        private void OnTappedTapGestureRecognizer(object sender, EventArgs e)
        {
            if (IsTapToCloseEnable)
            {
                FinishLaunchAnimation(async () =>
                {
                    await OnAnimationEndedAsync();
                });
            }
        }

        /// <summary>
        /// The animation is ready once it loads, so the static logo holder is hidden to reveal it.
        /// </summary>
        private void OnAnimationLoaded(object sender, object e)
        {
            if (sender is AnimationView animationView)
            {
                animationView.OnAnimationLoaded -= OnAnimationLoaded;
            }

            _iconHolder.IsVisible = false;
        }

        private void OnFinishedAnimation(object sender, EventArgs e)
        {
            if (sender is AnimationView animationView)
            {
                animationView.OnFinishedAnimation -= OnFinishedAnimation;
            }

            // Skips the fade when the overlay has already been ended, for example by a tap or a
            // resume.
            if (!App.IsAppAnimationShown)
            {
                FinishLaunchAnimation(async () =>
                {
                    await OnAnimationEndedAsync();
                });
            }
        }

        /// <summary>
        /// The tap recognizer is detached first so further taps cannot start another fade. The fade
        /// then runs in 16 ms steps over 250 ms, and successCallback is awaited when it completes.
        /// </summary>
        protected void FinishLaunchAnimation(Func<Task> successCallback)
        {
            LaunchAnimationView launchAnimationView = GetLaunchAnimationView();

            _closeTapGestureRecognizer.Tapped -= OnTappedTapGestureRecognizer;
            launchAnimationView?.GestureRecognizers.Remove(_closeTapGestureRecognizer);
            
            Animation transitionAnimation = new Animation(delta =>
                                                          {
                                                              if (launchAnimationView != null)
                                                              {
                                                                  // Opacity follows 1 - delta as delta goes from 0 to
                                                                  // 1, so at a delta of 0.25 the overlay is 75%
                                                                  // opaque.
                                                                  launchAnimationView.Opacity = 1 - delta;
                                                              }
                                                          },
                                                          0,
                                                          1);

            transitionAnimation.Commit(this,
                                        ANIMATION_NAME,
                                        16,
                                        250,
                                        null,
                                        async (d, b) =>
                                            {
                                                if (successCallback != null)
                                                {
                                                    await successCallback();
                                                }
                                            });
        }

        protected async Task OnAnimationEndedAsync()
        {
            // Set before the UI work so that later ShowLaunchAnimationIfNeeded and
            // OnFinishedAnimation calls leave the overlay alone.
            App.IsAppAnimationShown = true;

            await DeviceExtensions.InvokeOnMainThreadAsync(() =>
                                                               {
                                                                   DeviceInfoService.SetStatusBarColor(Color.White, true);

                                                                   this.On<iOS>()
                                                                       .SetPrefersStatusBarHidden(StatusBarHiddenMode.False);

                                                                   LaunchAnimationView container = GetLaunchAnimationView();
                                                                   if (container != null)
                                                                   {
                                                                       _mainLayout.Children.Remove(container);
                                                                   }
                                                               });
        }

        /// <summary>
        /// Returns the first LaunchAnimationView child of the stored grid. It returns null when
        /// there is none or the grid was never set, and callers take null to mean the overlay is
        /// already gone.
        /// </summary>
        protected LaunchAnimationView GetLaunchAnimationView()
        {
            if (_mainLayout != null)
            {
                foreach (View view in _mainLayout.Children)
                {
                    if (view is LaunchAnimationView container)
                    {
                        return container;
                    }
                }
            }

            return null;
        }
    }
}
