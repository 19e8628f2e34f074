/*
 * Shows a dimmed overlay with a tooltip card that points at an optional highlighted rectangle, and
 * reports how the user dismissed it through a TaskCompletionSource. The constructor stores the
 * settings and the area, and Init adds a touch target over the area and asks the canvas to
 * repaint. Each paint pass dims the whole canvas, cuts a transparent hole over the area, fills in
 * the tooltip text and icon, and positions the card and its arrow. Taps on the backdrop, the close
 * view or the highlighted area all go through CloseTooltip, which detaches the view and completes
 * the task.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dralevik.Mobile.Effects;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Styles;

namespace Dralevik.Mobile.Controls
{
    public partial class TooltipOverlayView : ContentView
    {
        bool _isExtension;
        Rectangle? _highlightedArea = null;
        TooltipSettings _settings;
        
        /// <summary>
        /// The caller awaits this source. CloseTooltip uses TrySetResult, so if several dismiss
        /// paths fire, only the first result is kept.
        /// </summary>
        internal TaskCompletionSource<PopupResult> TooltipCompletionSource { get; }

        IDeviceInfoService DeviceInfoService => Dralevik.Mobile.Services.DependencyService.Container.Resolve<IDeviceInfoService>();

        public TooltipOverlayView(TooltipSettings settings, TaskCompletionSource<PopupResult> tcs,
            Rectangle? highlightedArea, bool isExtension = false)
        {
            // The extension resources are added before InitializeComponent, so they are already in
            // place when the XAML is loaded.
            if (isExtension) {
                SetupExtensionResources();
            }

            InitializeComponent();

            // TooltipLayout exists only after InitializeComponent, so the padding has to be
            // applied here.
            TooltipLayout.Padding = settings.Padding;

            TooltipCompletionSource = tcs;
            _highlightedArea = highlightedArea;
            _settings = settings;
            _isExtension = isExtension;
            
            // Init reads _highlightedArea, _settings and _isExtension, so it must run after those
            // fields are assigned.
            Init();
        }

        public void RemoveTooltip()
        {
            // The view is removed only when its parent is a Layout<View>. Otherwise it stays
            // attached, although CloseTooltip still completes the task.
            if (Parent is Xamarin.Forms.Layout<View> parent)
            {
                parent.Children.Remove(this);
            }
        }

        /// <summary>
        /// Merges the extension style dictionary and registers five dynamic-resource key pairs
        /// through AddDynamicResourceForVisualElement.
        /// </summary>
        void SetupExtensionResources() {
            Resources.Add(new TormeTorExtensionStyles());
            this.AddDynamicResourceForVisualElement("DynamicMainBlueTextColor", "KarmaMainBlueColor");
            this.AddDynamicResourceForVisualElement("DynamicPrimaryTextColor", "KarmaPrimaryTextColor");
            this.AddDynamicResourceForVisualElement("DynamicLightBlueColor", "KarmaLightBlueColor");
            this.AddDynamicResourceForVisualElement("DynamicSemiBoldFontName", "KarmaSemiBoldFontName");
            this.AddDynamicResourceForVisualElement("DynamiBoldFontName", "KarmaBoldFontName");
        }

        void Init()
        {
            // Only requests a repaint. Content and positioning are set in
            // OnCanvasViewPaintSurface.
            CanvasView.InvalidateSurface();

            if (_highlightedArea.HasValue)
            {
                if (_settings.RecognizeClickOnHighlightedArea || _settings.RecognizeLongClickOnHighlightedArea) {
                    // Start options keep the box from stretching, so the margin places its
                    // top-left corner at the area. For example, an area (20, 100, 80, 40) gives
                    // margin left 20, top 100 and a size of 80×40.
                    var highlightedAreaView = new BoxView {
                        Margin = new Thickness(_highlightedArea.Value.Left, _highlightedArea.Value.Top, 0, 0),
                        WidthRequest = _highlightedArea.Value.Width,
                        HeightRequest = _highlightedArea.Value.Height,
                        HorizontalOptions = LayoutOptions.Start,
                        VerticalOptions = LayoutOptions.Start
                    };

                    // On the extension path only a tap is wired. If only a long click is
                    // requested, the box is added with no handler.
                    if (_isExtension) {
                        if (_settings.RecognizeClickOnHighlightedArea) {
                            highlightedAreaView.GestureRecognizers.Add(new TapGestureRecognizer {
                                Command = new Command(OnHighlightedAreaTapped)
                            });
                        }
                    }
                    else {
                        // PressEffect gets the tap command, null, and the long-click command. Each
                        // command is null when its flag is off.
                        highlightedAreaView.Effects.Add(new PressEffect(highlightedAreaView,
                        _settings.RecognizeClickOnHighlightedArea ? new Command(OnHighlightedAreaTapped) : null,
                        null, _settings.RecognizeLongClickOnHighlightedArea ? new Command(OnHighlightedAreaLongClicked) : null));
                    }

                    MainLayout.Children.Add(highlightedAreaView);
                }
            }
        }

        void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            // Skia draws in pixels, while the area is in device-independent units. With a density
            // of 3, an X of 20 becomes 60 px.
            double density = DeviceDisplay.MainDisplayInfo.Density;

            canvas.Clear();

            // The colour #66000000 is black with an alpha of 0x66, which is 102/255, about 40%
            // opacity.
            var paint = new SKPaint {
                Style = SKPaintStyle.Fill,
                Color = Color.FromHex("#66000000").ToSKColor(),
                IsAntialias = true,
            };

            canvas.DrawRect(0, 0, info.Width, info.Height, paint);

            // The content is reassigned on every paint pass.
            IconImage.Source = _settings.IconImageSource;
            TitleLabel.Text = _settings.Title;
            TitleDescription.Text = _settings.Description;

            // Places the card just below the area. For example, Y 100, Height 40 and delta 8 give
            // 148. With no area, only the delta is used.
            TooltipLayout.TranslationY = (_highlightedArea?.Y ?? 0) + (_highlightedArea?.Height ?? 0) + _settings.TooltipDeltaTranslationY;
            TooltipHolder.HorizontalOptions = _settings.TooltipHorizontalOptions;

            if (_settings.TooltipLocation == TooltipLocation.Top)
            {
                // The arrow is removed and re-added so it becomes the last child of TooltipLayout.
                // -Math.Abs keeps its vertical offset non-positive on every repaint.
                var tooltipArrow = TooltipArrow;
                TooltipLayout.Children.Remove(TooltipArrow);
                tooltipArrow.HorizontalOptions = _settings.ArrowHorizontalOptions;
                tooltipArrow.TranslationX = _settings.ArrowTranslationX;
                tooltipArrow.TranslationY = -Math.Abs(tooltipArrow.TranslationY);
                TooltipLayout.Children.Add(tooltipArrow);
            }
            else
            {
                // TranslationX is reassigned here before the += adjustments, so repeated paints do
                // not accumulate. For example, X 20, offset 0, width 80 and arrow WidthRequest 10
                // give 20 + 80 − 14.14 = 85.86 for End, or 20 + 40 − 7.07 = 52.93 for Center.
                TooltipArrow.TranslationX = (_highlightedArea?.X ?? 0) + _settings.ArrowTranslationX;

                if (_settings.ArrowHorizontalOptions.Equals(LayoutOptions.End))
                {
                    TooltipArrow.TranslationX += (_highlightedArea?.Width ?? 0) - TooltipArrow.WidthRequest * Math.Sqrt(2);
                }
                else if(_settings.ArrowHorizontalOptions.Equals(LayoutOptions.Center))
                {
                    TooltipArrow.TranslationX += ((_highlightedArea?.Width ?? 0) / 2) - TooltipArrow.WidthRequest * Math.Sqrt(2) / 2;
                }
            }

            if (_highlightedArea.HasValue)
            {
                // The Clear blend mode erases pixels to transparent, which cuts the highlighted
                // area out of the dim layer.
                paint = new SKPaint
                {
                    Style = SKPaintStyle.Fill,
                    BlendMode = SKBlendMode.Clear,
                    IsAntialias = true,
                };

                if (_settings.CornerRadius > 0)
                {
                    canvas.DrawRoundRect((float)(_highlightedArea.Value.X * density),
                        (float)(_highlightedArea.Value.Y * density),
                        (float)(_highlightedArea.Value.Width * density),
                        (float)(_highlightedArea.Value.Height * density),
                        (float)_settings.CornerRadius,
                        (float)_settings.CornerRadius,
                        paint);
                }
                else
                {
                    canvas.DrawRect((float)(_highlightedArea.Value.X * density),
                        (float)(_highlightedArea.Value.Y * density),
                        (float)(_highlightedArea.Value.Width * density),
                        (float)(_highlightedArea.Value.Height * density),
                        paint);
                }
            }

            //Correct the position of the Tooltip layout relative to the actual size when the tooltip location is before the view
            if (_settings.TooltipLocation == TooltipLocation.Top && TooltipHolder.Height > 0)
            {
                // While TooltipHolder has not been measured (Height 0), the below-position from
                // earlier is kept. Once it has a height, for example Y 100, holder 60 and delta
                // −8, the card moves to 32.
                TooltipLayout.TranslationY = (_highlightedArea?.Y ?? 0) - TooltipHolder.Height + _settings.TooltipDeltaTranslationY;
            }
        }

        void OnCanvasViewTapped(object sender, EventArgs e)
        {
            // A tap on the dimmed backdrop counts as Cancel.
            CloseTooltip(PopupResult.Cancel);
        }

        void OnCloseViewTapped(object sender, EventArgs e)
        {
            CloseTooltip(PopupResult.Close);
        }

        void OnHighlightedAreaTapped()
        {
            CloseTooltip(PopupResult.Ok);
        }

        void OnHighlightedAreaLongClicked()
        {
            CloseTooltip(PopupResult.Ok);
        }

        /// <summary>
        /// Detaches the overlay first and then completes the awaiting task with the given result.
        /// </summary>
        void CloseTooltip(PopupResult result)
        {
            RemoveTooltip();
            TooltipCompletionSource.TrySetResult(result);
        }
    }
}
