/*
 * Slides content up from the bottom of a two-row grid: a star row sits above a content row, and a
 * dimming overlay covers both rows. The constructors fix the content height, either as screen
 * height times a coefficient or as a given height, plus bottom spacing. Initialize then builds the
 * rows, the overlay and a pan gesture. The parameterless constructor defers this until
 * DelayedInitialization supplies a height. A drag of more than 100 units down, or a tap on the
 * overlay, detaches the gestures and raises Closed. RecalculateSize clamps the content row when
 * rotation makes it too tall and restores it afterwards.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;
using ColumnDefinition = Xamarin.Forms.ColumnDefinition;
using Grid = Xamarin.Forms.Grid;
using RowDefinition = Xamarin.Forms.RowDefinition;
using Dralevik.Mobile.Interfaces.Services;

namespace Dralevik.Mobile.Popups.Base
{
    public class BottomPopupStrategy : IPopupStrategy
    {
        private const int MIN_CLOSE_HEIGHT_TRANSLATION = 100;
        private const double DEFAULT_HEIGHT_COEFFICIENT = 0.6;
        /// <summary>
        /// Static cache shared by every instance. Size.Zero means it has not been read yet, and
        /// GetPhoneScreenSize fills it on first use.
        /// </summary>
        private static Size _phoneScreenSize;

        private double _width;
        private double _height;
        /// <summary>
        /// Content height including BottomSpacing. In delayed mode it stays 0 until
        /// DelayedInitialization sets it.
        /// </summary>
        private double _initHeight;

        private BoxView _overlayView;
        private StackLayout _contentLayout;
        private readonly bool _delayedInitialization;
        private PanGestureRecognizer _closePanRecognizer;
        private Grid _parent;
        /// <summary>
        /// The content translation after the latest pan event. It is compared with the close
        /// threshold when the gesture completes.
        /// </summary>
        private double _previousTotalY;
        private RowDefinition _contentRow;

        /// <summary>
        /// Added to the content row height only on the second OnDevice branch.
        /// </summary>
        private int AdditionalBottomSpacingForTablets = 25;

        private IDeviceInfoService DeviceInfoService => DependencyService.Container.Resolve<IDeviceInfoService>();

        public const int OFFSET = 15;

        /// <summary>
        /// Defaults to 20. InitializeBottomSpacing may replace it with the safe-area bottom inset,
        /// so every constructor calls that method before computing _initHeight.
        /// </summary>
        public int BottomSpacing = 20;

        /// <summary>
        /// The first branch returns the cached size. The second asks the service for the screen
        /// size on every access.
        /// </summary>
        private Size DeviceSize => DeviceExtensions.OnDevice(GetPhoneScreenSize(), DeviceInfoService.GetScreenSize());

        /// <summary>
        /// Holds the content height saved before a clamp; -1 means nothing has been saved.
        /// </summary>
        private double _previousPortraitHeight = -1;

        public IList<View> Content => _contentLayout.Children;

        public double ContentHeight => _initHeight;

        public event EventHandler Closed;

        public BottomPopupStrategy(double maximumHeightCoefficient,double minimumHeightCoefficient)
        {
            // Screens shorter than 750 use the maximum coefficient and taller ones use the
            // minimum. For example, height 700 with a maximum of 0.8 and spacing 20 gives 700 ×
            // 0.8 + 20 = 580.
            var heightCoefficient = DeviceSize.Height < 750 ? maximumHeightCoefficient : minimumHeightCoefficient;
            InitializeBottomSpacing();
            _initHeight = DeviceSize.Height * heightCoefficient + BottomSpacing;
        }

        public BottomPopupStrategy(double heightCoefficient = DEFAULT_HEIGHT_COEFFICIENT)
        {
            InitializeBottomSpacing();
            // With the default 0.6 and screen height 800: 800 × 0.6 + 20 = 500.
            _initHeight = DeviceSize.Height * heightCoefficient + BottomSpacing;
        }

        public BottomPopupStrategy(int height, int heightLimit = 0)
        {
            InitializeBottomSpacing();
            _initHeight = height + BottomSpacing;
            // The limit applies only when the padded height reaches the screen height, and it
            // replaces the height without adding spacing. For example, 900 + 20 = 920 on an
            // 800-high screen with a limit of 600 gives 600.
            if (heightLimit > 0)
            {
                if(DeviceSize.Height<= _initHeight)
                {
                    _initHeight = heightLimit;
                }
            }
        }

        public BottomPopupStrategy()
        {
            // Creates the content off screen at TranslationY = screen height, and flags Initialize
            // to stop early until a height is given.
            _delayedInitialization = true;
            InitializeBottomSpacing();
            _contentLayout = new StackLayout
            {
                Spacing = 0,
                TranslationY = DeviceSize.Height
            };
        }

        /// <summary>
        /// Needs Initialize to have run first, because it reuses the stored parent. A height of 0
        /// leaves _initHeight equal to BottomSpacing, so Initialize returns early again.
        /// </summary>
        public void DelayedInitialization(int height)
        {
            _initHeight = height + BottomSpacing;
            Initialize(_parent);
        }

        public void Initialize(Grid view)
        {
            _parent = view;

            // The parent is stored before this early return, so DelayedInitialization can call
            // Initialize again later.
            if (_delayedInitialization && _initHeight <= BottomSpacing)
            {
                return;
            }

            _width = DeviceSize.Width;
            _height = DeviceSize.Height;

            // A local copy, so the tablet spacing raises the row height without changing
            // _initHeight or ContentHeight.
            double height = _initHeight;

            _parent.RowSpacing = 0;

            DeviceExtensions.OnDevice(null, () => height += AdditionalBottomSpacingForTablets);

            // A fixed height when one was given; otherwise the row sizes itself to the content.
            _contentRow = new RowDefinition
            {
                Height = _initHeight > BottomSpacing ? height : GridLength.Auto
            };

            _parent.RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition{ Height = GridLength.Star },
                _contentRow
            };

            // The parameterless constructor has already created the layout; other constructors
            // create it here, also off screen.
            if (_contentLayout == null)
            {
                _contentLayout = new StackLayout
                {
                    Spacing = 0,
                    TranslationY = DeviceSize.Height
                };
            }

            if (_initHeight > BottomSpacing)
            {
                _contentLayout.HeightRequest = height;
            }

            bool isLandscape = false;
            // On the second branch, the stored width and height become the live screen size, which
            // RecalculateSize compares against.
            DeviceExtensions.OnDevice(null, () => {
                var deviceSize = DeviceInfoService.GetScreenSize();
                isLandscape = deviceSize.Width > deviceSize.Height;
                _width = deviceSize.Width;
                _height = deviceSize.Height;
            });

            // The pan gesture is attached to the parent grid, so a drag anywhere in the popup
            // moves the content.
            _closePanRecognizer = new PanGestureRecognizer();
            _closePanRecognizer.PanUpdated += OnClosePanUpdated;

            _parent.GestureRecognizers.Add(_closePanRecognizer);

            _overlayView = new BoxView
            {
                BackgroundColor = Color.FromHex("#8061626A")
            };
            _overlayView.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnOverlayTapped) });

            _parent.Children.Add(_overlayView);
            // The overlay spans both rows. It is added before the content, so the content is drawn
            // above it.
            Grid.SetRowSpan(_overlayView, 2);
            // Overlay taps work only while CloseWhenOverlayIsClicked in the binding context is
            // true.
            _overlayView.SetBinding(VisualElement.IsEnabledProperty, "CloseWhenOverlayIsClicked");

            _parent.Children.Add(_contentLayout, 0, 1);
        }

        public async Task StartAppearingAsync()
        {
            // The content comes to rest 15 units below the row top rather than at 0. The drag
            // handler uses this offset as its lower bound.
            await _contentLayout.TranslateTo(0, OFFSET, 300, Easing.SinOut);
        }

        public async Task StartDisappearingAsync()
        {
            // Gestures are detached before the slide, so a drag or tap during the exit cannot
            // raise Closed.
            Unsubscribe();
            await _contentLayout.TranslateTo(0, DeviceSize.Height, 300, Easing.SinIn);
        }

        public void RecalculateSize(double width, double height)
        {
            // Reacts only when both dimensions change, as on rotation. For example, a 500 request
            // and a new height of 400: 500 > 360, so 500 is saved and the row becomes 400. Back at
            // height 800: 500 > 720 is false, so the row returns to 500. HeightRequest itself is
            // never changed, so the comparison keeps using the original request.
            if (width > 0 && height > 0)
            {
                if (width != _width && height != _height)
                {
                    _width = width;
                    _height = height;

                    if (_contentLayout.HeightRequest > _height * 0.9)
                    {
                        _previousPortraitHeight = _contentLayout.HeightRequest;
                        ResizeContent(_height);
                    }
                    else
                    {
                        if (_previousPortraitHeight > 0)
                        {
                            ResizeContent(_previousPortraitHeight);
                        }
                    }
                }
            }
        }

        private void ResizeContent(double height)
        {
            // Batching applies the row change in a single layout pass.
            _parent.BatchBegin();
            _contentRow.Height = height;
            _parent.BatchCommit();
        }

        /// <summary>
        /// Runs only on the first OnPlatform branch. A zero safe-area bottom keeps the default of
        /// 20.
        /// </summary>
        private void InitializeBottomSpacing()
        {
            DeviceExtensions.OnPlatform(() =>
            {
                var safeArea = DependencyService.Container.Resolve<IDeviceInfoService>().GetSafeArea();
                if (safeArea.Bottom != 0)
                {
                    BottomSpacing = (int)safeArea.Bottom;
                }
            }, null);
        }

        /// <summary>
        /// While dragging, the content follows the finger only at or below OFFSET, so it cannot be
        /// pulled above its resting position. On release, more than 100 units down closes the
        /// popup; anything less animates it back to OFFSET without awaiting.
        /// </summary>
        private void OnClosePanUpdated(object sender, PanUpdatedEventArgs e)
        {
            if (e.StatusType == GestureStatus.Completed)
            {
                if (_previousTotalY > MIN_CLOSE_HEIGHT_TRANSLATION)
                {
                    Close();
                }
                else
                {
                    _contentLayout.TranslateTo(0, OFFSET, 300, Easing.SinOut);
                }
            }
            else
            {
                if(e.TotalY>=OFFSET)
                {
                    _contentLayout.TranslationY = e.TotalY; 
                }
            }
            _previousTotalY = _contentLayout.TranslationY;
        }

        private Size GetPhoneScreenSize()
        {
            if (_phoneScreenSize == Size.Zero)
            {
                _phoneScreenSize = DependencyService.Container.Resolve<IDeviceInfoService>().GetScreenSize();
            }
            return _phoneScreenSize;
        }

        /// <summary>
        /// Gestures are detached before Closed is raised, with this strategy as the sender.
        /// </summary>
        private void Close()
        {
            Unsubscribe();
            Closed?.Invoke(this, EventArgs.Empty);
        }

        private void OnOverlayTapped()
        {
            Close();
        }

        /// <summary>
        /// Needs Initialize to have created the recognizer and the overlay. Clearing the overlay
        /// recognizers stops later taps from closing the popup again.
        /// </summary>
        private void Unsubscribe()
        {
            _closePanRecognizer.PanUpdated -= OnClosePanUpdated;
            _parent.GestureRecognizers.Remove(_closePanRecognizer);
            _overlayView.GestureRecognizers.Clear();
        }
    }
}
