/*
 * Builds a centred sheet on a page: a 3x3 grid holds the rounded box and the content StackLayout
 * in its middle cell, and the star rows and columns around that cell centre it. A transparent tap
 * target covers the top row. Initialize must run before SetUIByOrientationMode, which sizes the
 * middle row and column from fixed portrait and landscape sizes. SetScreenMode has no effect here.
 */
using Dralevik.Mobile.Pages;
using Dralevik.Mobile.Pages.Native.Base;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.Native.Base
{
    public class TabletBottomSheetStrategy : BaseBottomSheetStrategy, IBottomSheetStrategy
    {
        RowDefinition _firstRow;
        RowDefinition _secondRow;
        RowDefinition _thirdRow;
        ColumnDefinition _contentColumn;

        public IList<View> Content => _contentLayout.Children;

        public void Initialize(ContentPage page, TaskCompletionSource<PopupResult> taskCompletionSource, double? heightCoefficient = null)
        {
            _parent = page;
            _popupTaskCompletionSource = taskCompletionSource;
            _heightCoefficient = heightCoefficient;

            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += OnDraggableViewTapped;

            // The first and third rows are equal stars, so they split the leftover height and keep
            // the middle row vertically centred.
            _firstRow = new RowDefinition { Height = GridLength.Star };
            _secondRow = new RowDefinition();
            _thirdRow = new RowDefinition{ Height = GridLength.Star } ;
            _contentColumn = new ColumnDefinition();

            _grid = new Grid
            {
                Padding = 0,
                RowSpacing = 0,
                ColumnSpacing = 0,
                BackgroundColor = Color.FromHex("#8061626A"),
                RowDefinitions =
                {
                    _firstRow,
                    _secondRow,
                    _thirdRow
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    _contentColumn,
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            var clickabuleView = new BoxView { Color = Color.Transparent, GestureRecognizers = { tapGesture } };
            _contentLayout = new StackLayout { Spacing = 0 };

            _backgroundColor = new BoxView
            {
                Color = Color.Transparent,
                CornerRadius = new CornerRadius(40)
            };

            // The tap target covers only the top row; the side cells and the bottom row have no
            // tap handler.
            _grid.Children.Add(clickabuleView, 0, 0);

            _grid.Children.Add(_backgroundColor, 1, 1);
            _grid.Children.Add(_contentLayout, 1, 1);

            Grid.SetColumnSpan(clickabuleView, 3);

            page.Content = _grid;
        }

        /// <summary>
        /// Width always sets the middle column. Height is used only when a height coefficient was
        /// given.
        /// </summary>
        private readonly Size PortraitSize = new Size(400,550);
        private readonly Size LandScapeSize = new Size(650,550);

        public void SetUIByOrientationMode(OrientationMode orientation)
        {
            // Only whether a coefficient exists matters, not its value. With one, landscape gives
            // a 550 row and a 650 column, and portrait gives 550 and 400. Without one, the row is
            // Auto and sizes to its content.
            _secondRow.Height = !_heightCoefficient.HasValue ? GridLength.Auto :
            new GridLength(orientation == OrientationMode.Landscape ? LandScapeSize.Height : PortraitSize.Height, GridUnitType.Absolute);
     
            _contentColumn.Width = new GridLength(orientation == OrientationMode.Landscape ? LandScapeSize.Width : PortraitSize.Width, GridUnitType.Absolute);
        }

        /// <summary>
        /// The tablet layout ignores screen mode; its size depends only on orientation.
        /// </summary>
        public void SetScreenMode(PopupScreenMode mode)
        {
        }
    }
}
