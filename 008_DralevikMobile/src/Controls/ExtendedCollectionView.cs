/*
 * Extends CollectionView with a bindable ScrolledPosition that tracks the vertical scroll offset,
 * plus an IsScrollingEnabled flag that defaults to true.
 */
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Collection view that reports its vertical scroll offset in ScrolledPosition and whose
    /// scrolling can be switched off.
    /// </summary>
    public class ExtendedCollectionView : CollectionView
    {
        /// <summary>
        /// Two-way by default, so a bound view model receives each new offset without declaring the
        /// mode.
        /// </summary>
        public static readonly BindableProperty ScrolledPositionProperty = BindableProperty.Create(nameof(ScrolledPosition), typeof(double), typeof(ExtendedCollectionView), 0d, BindingMode.TwoWay);

        public static readonly BindableProperty IsScrollingEnabledProperty = BindableProperty.Create(nameof(IsScrollingEnabled), typeof(bool), typeof(ExtendedCollectionView), true);

        public double ScrolledPosition
        {
            get => (double)GetValue(ScrolledPositionProperty);
            set => SetValue(ScrolledPositionProperty, value);
        }

        public bool IsScrollingEnabled
        {
            get => (bool)GetValue(IsScrollingEnabledProperty);
            set => SetValue(IsScrollingEnabledProperty, value);
        }

        public ExtendedCollectionView()
        {
            // Each Scrolled event overwrites the value with the current vertical offset;
            // horizontal offsets are not recorded.
            Scrolled += (sender, args) => ScrolledPosition = args.VerticalOffset;
        }
    }
}
