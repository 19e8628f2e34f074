/*
 * Shows content in the middle column of a three-column grid, layered over a full-width blurred or
 * tinted backdrop, and grows the whole grid from scale 0 to 1 when it appears. Initialize must run
 * first, because it stores the parent grid and creates the content layout that Content exposes.
 * Disappearing has no animation, and size changes are ignored.
 */
using Dralevik.Mobile;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Effects;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Dralevik.Mobile.Popups.Base
{
    public class BlurredPopupStrategy : IPopupStrategy
    {
        private StackLayout _contentLayout;
        private Grid _parent;

        public IList<View> Content => _contentLayout.Children;

        public event EventHandler Closed;

        public void Initialize(Grid view)
        {
            _parent = view;
            // Starts the whole popup at scale 0 so nothing shows until StartAppearingAsync scales
            // the parent grid up to 1.
            view.Scale = 0;

            // On the first OnDevice value the side columns are 0* wide, so the content fills the
            // width. On the second value the widths are 1:3:1, so the content takes three fifths
            // of the width.
            view.ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = new GridLength(DeviceExtensions.OnDevice(0,1), GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(DeviceExtensions.OnDevice(1, 3), GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(DeviceExtensions.OnDevice(0, 1), GridUnitType.Star) }
            };

            // The backdrop is added before the content layout, so the content is drawn on top of
            // it.
            DeviceExtensions.OnPlatform(()=>SetupIOSBlur(view),()=>SetupAndroidBlur(view));

            _contentLayout = new StackLayout
            {
                Spacing = 0
            };

            view.Children.Add(_contentLayout, 1, 0);
        }

        /// <summary>
        /// Imitates a blur by stacking a shadowed transparent PancakeView and two tinted box views,
        /// each spanning all three columns.
        /// </summary>
        private void SetupAndroidBlur(Grid grid)
        {
            var pancake = new PancakeView
            {
                Margin = new Thickness(0),
                BackgroundColor = Color.Transparent,
                HasShadow = true,
                PointShadowOffset = new Point(0, -1),
                ShadowColor = Color.Black,
                ShadowCornerRadius = 3,
                ShadowOpacity = 0.1f
            };

            var boxView = new BoxView
            {
                Color = Color.FromHex("#E5FAFAFA")
            };

            var boxView2 = new BoxView
            {
                Color = Color.FromHex("#DDFFFFFF")
            };

            grid.Children.Add(pancake);
            grid.Children.Add(boxView2);
            grid.Children.Add(boxView);

            // A span of 3 makes each backdrop layer cover the side columns as well as the content
            // column.
            Grid.SetColumnSpan(pancake, 3);
            Grid.SetColumnSpan(boxView2, 3);
            Grid.SetColumnSpan(boxView, 3);

           }

        /// <summary>
        /// Uses a real blur: the grid gets a white background, and a transparent box carrying
        /// BlurEffect (Prominent, amount 1) is stretched across all columns.
        /// </summary>
        private void SetupIOSBlur(Grid grid)
        {
            grid.BackgroundColor = Color.White;

            var boxView = new BoxView
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
            };

            boxView.Effects.Add(new BlurEffect());

            BlurEffect.SetBlurStyle(boxView, BlurStyle.Prominent);
            BlurEffect.SetBlurAmount(boxView, 1);

            grid.Children.Add(boxView);
            Grid.SetColumnSpan(boxView, 3);

        }


        public void RecalculateSize(double width, double height)
        {
        }

        public async Task StartAppearingAsync()
        {
            // Animates the parent, not the content layout, so the backdrop and the content grow
            // together.
            await _parent.ScaleTo(1, 300, Easing.CubicOut);
        }

        public Task StartDisappearingAsync()
        {
            // Completes at once, so the popup is removed without a closing animation.
            return Task.CompletedTask;
        }
    }
}
