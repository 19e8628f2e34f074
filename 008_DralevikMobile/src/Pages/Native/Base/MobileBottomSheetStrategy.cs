/*
 * Builds a bottom sheet on a page: a two-row grid whose top row holds a transparent tap target and
 * whose bottom row layers a top-rounded box under a StackLayout that callers fill through Content.
 * Initialize must run before SetUIByOrientationMode or SetScreenMode, because those two only
 * change the heights of the row definitions it creates. Landscape forces full mode, which
 * collapses the top row. Portrait uses default mode, where the optional height coefficient decides
 * how the two rows split the page.
 */
using Dralevik.Mobile.Pages;
using Dralevik.Mobile.Pages.Native.Base;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.Native.Base
{
    public class MobileBottomSheetStrategy : BaseBottomSheetStrategy, IBottomSheetStrategy
    {
        RowDefinition _firstRow;
        RowDefinition _secondRow;

        public IList<View> Content => _contentLayout.Children;

        /// <summary>
        /// Replaces page.Content with the new grid and stores the coefficient; row heights stay
        /// unset until SetScreenMode runs.
        /// </summary>
        public void Initialize(ContentPage page, TaskCompletionSource<PopupResult> taskCompletionSource, double? heightCoefficient = null)
        {
            _parent = page;
            _popupTaskCompletionSource = taskCompletionSource;
            _heightCoefficient = heightCoefficient;

            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += OnDraggableViewTapped;

            _grid = new Grid
            {
                Padding = 0,
                RowSpacing = 0,
                ColumnSpacing = 0,
                BackgroundColor = Color.FromHex("#8061626A"),
                RowDefinitions =
                {
                    (_firstRow = new RowDefinition()),
                    (_secondRow = new RowDefinition()),
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 40 },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = 40 }
                }
            };

            // Spans the top row across all three columns, so any tap above the sheet goes to
            // OnDraggableViewTapped.
            var clickabuleView = new BoxView { Color = Color.Transparent, GestureRecognizers = { tapGesture } };
            _contentLayout = new StackLayout { Spacing = 0 };

            _backgroundColor = new BoxView
            {
                Color = Color.Transparent,
                CornerRadius = new CornerRadius(20, 20, 0, 0)
            };

            _grid.Children.Add(clickabuleView, 0, 0);

            // We can use this view for both backgorund and content
            _grid.Children.Add(_backgroundColor, 0, 1);
            // Both share one cell, and the later child draws above the earlier one, so the content
            // sits on top of the rounded box.
            _grid.Children.Add(_contentLayout, 0, 1);

            Grid.SetColumnSpan(_backgroundColor, 3);
            Grid.SetColumnSpan(_contentLayout, 3);
            Grid.SetColumnSpan(clickabuleView, 3);

            page.Content = _grid;
        }

        public void SetUIByOrientationMode(OrientationMode orientation)
        {
            if (orientation == OrientationMode.Landscape)
            {
                this.SetScreenMode(PopupScreenMode.Full);
                return;
            }

            this.SetScreenMode(PopupScreenMode.Default);
        }

        public void SetScreenMode(PopupScreenMode mode)
        {
            // Enum values other than these two leave both row heights unchanged.
            switch (mode)
            {
                case PopupScreenMode.Default:
                    // With a coefficient of 0.7, the rows get 0.3* and 0.7*, so the sheet fills
                    // 70% of the height. Without a coefficient, the sheet sizes to its content
                    // (Auto) and the top row takes the remaining space.
                    _firstRow.Height = _heightCoefficient.HasValue ? new GridLength(1 - _heightCoefficient.Value, GridUnitType.Star) : GridLength.Star;
                    _secondRow.Height = _heightCoefficient.HasValue ? new GridLength(_heightCoefficient.Value, GridUnitType.Star) : GridLength.Auto;
                    break;
                case PopupScreenMode.Full:
                    // A zero top row leaves the tap target no area, so the sheet covers the whole
                    // page.
                    _firstRow.Height = new GridLength(0, GridUnitType.Absolute);
                    _secondRow.Height = GridLength.Star;
                    break;
            }
        }
    }
}
