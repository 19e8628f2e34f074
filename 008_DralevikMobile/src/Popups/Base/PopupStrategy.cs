/*
 * Centres content in a 3×3 grid and scales it from 0 to 1 on appearing and back to 0 on
 * disappearing, over a dimming overlay that covers all nine cells. The middle row sizes itself to
 * the content, and the star rows split the remaining height equally. On the first device branch
 * the side columns are 10 units wide; on the second they share space with the middle column in a
 * ratio that depends on orientation. Initialize must run first, and RecalculateSize reapplies the
 * column widths when both dimensions change.
 */
using Dralevik.Mobile;
using Dralevik.Mobile.Extensions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using IDeviceInfoService = Dralevik.Mobile.Interfaces.Services.IDeviceInfoService;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

using Grid = Xamarin.Forms.Grid;
using IPopupPageStrategy = Dralevik.Mobile.Interfaces.IPopupStrategy;
using LayoutOptions = Xamarin.Forms.LayoutOptions;
using StackLayout = Xamarin.Forms.StackLayout;

namespace Dralevik.Mobile.Popups.Base
{
    public class PopupStrategy : IPopupPageStrategy
    {
        private double _width;
        private double _height;
        private ColumnDefinition _firstColumn;
        private ColumnDefinition _secondColumn;
        private ColumnDefinition _thirdColumn;
        private BoxView _overlayView;
        private StackLayout _contentLayout;
        private readonly int _cornerRadius;
        private Grid _parent;

        private IDeviceInfoService DeviceInfoService => DependencyService.Container.Resolve<IDeviceInfoService>();

        public IList<View> Content => _contentLayout.Children;

        public event EventHandler Closed;

        public PopupStrategy(int cornerRadius)
        {
            _cornerRadius = cornerRadius;
        }

        public void Initialize(Grid view)
        {
            _parent = view;
            view.RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition{ Height = GridLength.Star },
                new RowDefinition{ Height = GridLength.Auto },
                new RowDefinition{ Height = GridLength.Star }
            };

            bool isLanscape = false;
            // On the second branch, the live screen size sets the starting orientation and is
            // stored for RecalculateSize to compare against.
            DeviceExtensions.OnDevice(null, () => {
                var deviceSize = DeviceInfoService.GetScreenSize();
                isLanscape = deviceSize.Width > deviceSize.Height;
                _width = deviceSize.Width;
                _height = deviceSize.Height;
            });

            // On the second branch, portrait gives 1:3:1, so the content takes 3/5 = 60% of the
            // width. Landscape gives 1.5:3:1.5, so it takes 50%. The first branch uses fixed
            // 10-unit side margins.
            _firstColumn = new ColumnDefinition
            {
                Width = DeviceExtensions.OnDevice<GridLength>(10, isLanscape ? new GridLength(1.5, GridUnitType.Star) : GridLength.Star)
            };

            _secondColumn = new ColumnDefinition
            {
                Width = DeviceExtensions.OnDevice<GridLength>(GridLength.Star, new GridLength(3, GridUnitType.Star)),
            };

            _thirdColumn = new ColumnDefinition
            {
                Width = DeviceExtensions.OnDevice<GridLength>(10, isLanscape ? new GridLength(1.5, GridUnitType.Star) : GridLength.Star)
            };

            view.ColumnDefinitions = new ColumnDefinitionCollection
            {
                _firstColumn,
                _secondColumn,
                _thirdColumn
            };

            // Scale 0 hides the content until StartAppearingAsync scales it up.
            _contentLayout = new StackLayout
            {
                Spacing = 0,
                Scale = 0
            };

            // Rounds the content corners using the radius from the constructor, with a border of
            // zero width.
            _contentLayout.Effects.Add(new Effects.BorderEffect());
            Effects.BorderEffect.SetBorderColor(_contentLayout, Color.LightGray);
            Effects.BorderEffect.SetCornerRadius(_contentLayout, _cornerRadius);
            Effects.BorderEffect.SetBorderWidth(_contentLayout, 0f);

            _overlayView = new BoxView
            {
                BackgroundColor = Color.FromHex("#8061626A")
            };
            _overlayView
                .GestureRecognizers
                .Add(new TapGestureRecognizer { Command = new Command(OnOverlayTapped) });

            view.Children.Add(_overlayView);
            Grid.SetRowSpan(_overlayView, 3);
            Grid.SetColumnSpan(_overlayView, 3);
            // Taps close the popup only while CloseWhenOverlayIsClicked in the binding context is
            // true.
            _overlayView.SetBinding(VisualElement.IsEnabledProperty, "CloseWhenOverlayIsClicked");

            // The content sits in the centre cell: column 1, row 1.
            view.Children.Add(_contentLayout, 1, 1);
        }

        public async Task StartAppearingAsync()
        {
            await _contentLayout.ScaleTo(1, 300, Easing.CubicOut);
        }

        public async Task StartDisappearingAsync()
        {
            await _contentLayout.ScaleTo(0, 300, Easing.CubicIn);
        }

        public void RecalculateSize(double width, double height)
        {
            if (width > 0 && height > 0)
            {
                // Both dimensions must differ from the stored ones, so a change in only one of
                // them leaves the columns as they are.
                if (width != _width && height != _height)
                {
                    _width = width;
                    _height = height;
                    SetOrientationMode(width > height);
                }
            }
        }

        /// <summary>
        /// Uses the same widths as Initialize. On the first device branch the orientation has no
        /// effect. Batching applies all three changes in one layout pass.
        /// </summary>
        private void SetOrientationMode(bool isLandscape)
        {
            _parent.BatchBegin();
            _firstColumn.Width = DeviceExtensions.OnDevice<GridLength>(10, isLandscape ? new GridLength(1.5, GridUnitType.Star) : GridLength.Star);
            _secondColumn.Width = DeviceExtensions.OnDevice<GridLength>(GridLength.Star, new GridLength(3, GridUnitType.Star));
            _thirdColumn.Width = DeviceExtensions.OnDevice<GridLength>(10, isLandscape ? new GridLength(1.5, GridUnitType.Star) : GridLength.Star);
            _parent.BatchCommit();
        }

        private void OnOverlayTapped()
        {
            // Clearing the recognizers makes a second tap during closing raise nothing.
            _overlayView.GestureRecognizers.Clear();
            Closed?.Invoke(this, EventArgs.Empty);
        }
    }
}
