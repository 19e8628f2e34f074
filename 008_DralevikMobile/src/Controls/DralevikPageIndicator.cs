/*
 * Draws a horizontal row of round dots for paging. When Count fits within VisibleCount, each page
 * has its own dot and the dot at SelectedIndex is colored. Otherwise a fixed window of
 * VisibleCount dots is drawn, shrinking away from the middle, and the highlight moves across the
 * middle three dots. _currentSelectedIndicator tracks the highlight as an offset from the middle;
 * once the highlight is at an edge and the selection keeps going that way, a 200 ms slide shifts
 * the row by one slot. Count, VisibleCount and UseSameDots changes go through UpdateDotsCount.
 * SelectedIndex changes go through UpdateDots, which compares against _previousIndex to find the
 * direction.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Size, corner radius and color resource key for one dot look; the color is applied with
    /// SetDynamicResource, so it follows later changes to that resource.
    /// </summary>
    public class DotSettings
    {
        public CornerRadius Radius { get; }

        public double Height { get; }

        public double Width { get; }

        /// <summary>
        /// Key into the application resources, not a color value.
        /// </summary>
        public string DynamicColorKey { get; }

        public DotSettings(
            double radius,
            double height,
            double width,
            string dynamicColorKey)
        {
            // The single radius is used for all four corners; 2.5 on a 5 by 5 box gives a circle.
            Radius = new CornerRadius(radius);
            Height = height;
            Width = width;
            DynamicColorKey = dynamicColorKey;
        }
    }

    public class DralevikPageIndicator : StackLayout
    {
        /// <summary>
        /// Animation handle name, used to detect and abort a slide that is still running.
        /// </summary>
        private const string SLIDE_ANIMATION = "SLIDE_ANIMATION";

        /// <summary>
        /// Both dot looks are 5 by 5, so selected and other dots differ only in color.
        /// STATIC_DOTS_COUNT is the three middle slots the highlight moves between.
        /// </summary>
        private const int SELECTED_DOT_WIDTH = 5,
            SELECTED_DOT_HEIGHT = 5,
            NEAR_SELECTED_DOT_SIZE = 5,
            STATIC_DOTS_COUNT = 3;

        /// <summary>
        /// Added to 1/distance so that far dots keep a floor above 0.2; for example, distance 3
        /// gives 0.533.
        /// </summary>
        private const double DOTS_BASE_SCALE = 0.2;

        /// <summary>
        /// Two-way, so when the control clamps or reverts the index, the change is pushed back to a
        /// bound source.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(DralevikPageIndicator), 0, BindingMode.TwoWay,
                propertyChanged: OnSelectedIndexPropertyChanged);

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public static readonly BindableProperty CountProperty =
            BindableProperty.Create(nameof(Count), typeof(int), typeof(DralevikPageIndicator), 0, BindingMode.OneWay, propertyChanged: OnCountPropertyChanged);

        public int Count
        {
            get => (int)GetValue(CountProperty);
            set => SetValue(CountProperty, value);
        }

        public static readonly BindableProperty VisibleCountProperty =
            BindableProperty.Create(nameof(VisibleCount), typeof(int), typeof(DralevikPageIndicator), 0, BindingMode.OneWay, propertyChanged: OnVisibleCountPropertyChanged);

        /// <summary>
        /// Number of dots in the sliding window; the control is hidden unless both this and Count
        /// are above 1.
        /// </summary>
        public int VisibleCount
        {
            get => (int)GetValue(VisibleCountProperty);
            set => SetValue(VisibleCountProperty, value);
        }

        public static readonly BindableProperty UseSameDotsProperty =
            BindableProperty.Create(nameof(UseSameDots), typeof(bool), typeof(DralevikPageIndicator), default(bool), BindingMode.OneWay, propertyChanged: OnUseSameDotsPropertyChanged);

        public bool UseSameDots
        {
            get => (bool)GetValue(UseSameDotsProperty);
            set => SetValue(UseSameDotsProperty, value);
        }

        public static readonly BindableProperty DotsSpacingProperty =
            BindableProperty.Create(nameof(DotsSpacing), typeof(double), typeof(DralevikPageIndicator), 3.0, BindingMode.OneWay, propertyChanged: OnDotsSpacingPropertyChanged);

        public double DotsSpacing
        {
            get => (double)GetValue(DotsSpacingProperty);
            set => SetValue(DotsSpacingProperty, value);
        }

        /// <summary>
        /// Highlight offset from the middle dot (_dots.Count / 2). Stored values stay within -1..1;
        /// ±2 is only used while a slide is drawn. Starting at -1 puts the first page left of the
        /// middle. It is not reset by a rebuild.
        /// </summary>
        int _currentSelectedIndicator = -1; // -2 - -1 0 +1 - 2
        bool _isForward = true;
        /// <summary>
        /// The selection the dots currently show; used for the direction of travel and as the
        /// fallback when SelectedIndex goes out of range.
        /// </summary>
        int _previousIndex = 0;
        readonly List<BoxView> _dots = new List<BoxView>();
        /// <summary>
        /// True when every page has its own dot, so no window, scaling or sliding is used.
        /// </summary>
        bool _staticDots = false;

        DotSettings _selectedDotSettings = new DotSettings(2.5, SELECTED_DOT_WIDTH, SELECTED_DOT_HEIGHT, "DynamicMainBlueColor");
        DotSettings _nearSelectedDotSettings = new DotSettings(2.5, NEAR_SELECTED_DOT_SIZE, NEAR_SELECTED_DOT_SIZE, "DynamicDefaultDotColor");

        public DralevikPageIndicator()
        {
            // A default value raises no property-changed callback, so the default spacing is
            // copied here once.
            Spacing = DotsSpacing;
            Orientation = StackOrientation.Horizontal;
        }

        static void OnSelectedIndexPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is DralevikPageIndicator control) control.UpdateDots();
        }

        static void OnCountPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is DralevikPageIndicator control) control.UpdateDotsCount();
        }

        static void OnVisibleCountPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is DralevikPageIndicator control) control.UpdateDotsCount();
        }

        static void OnUseSameDotsPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is DralevikPageIndicator control)
            {
                control.InitDotsSettings();
                control.UpdateDotsCount();
            }
        }

        static void OnDotsSpacingPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            // The rebuild recreates the dots under the new spacing, which the slide distance also
            // uses.
            if (bindable is DralevikPageIndicator control && newvalue != null)
            {
                control.Spacing = (double) newvalue;
                control.RebuildControlDots();
            }
        }

        /// <summary>
        /// Recreates both looks from the same size constants and resource keys; runs on UseSameDots
        /// changes, before the recount.
        /// </summary>
        void InitDotsSettings()
        {
            _selectedDotSettings = new DotSettings(2.5, SELECTED_DOT_WIDTH, SELECTED_DOT_HEIGHT, "DynamicMainBlueColor");
            _nearSelectedDotSettings = new DotSettings(2.5, NEAR_SELECTED_DOT_SIZE, NEAR_SELECTED_DOT_SIZE, "DynamicDefaultDotColor");
        }

        void UpdateDotsCount()
        {
            // Aborting first keeps a running slide from animating dots that are about to be
            // replaced.
            if (this.AnimationIsRunning(SLIDE_ANIMATION))
            {
                this.AbortAnimation(SLIDE_ANIMATION);
            }
            // Example: Count 1 hides the control but still rebuilds. A zero count skips the
            // rebuild and leaves the old dots in place.
            IsVisible = VisibleCount > 1 && Count > 1;

            if (VisibleCount > 0 && Count > 0) RebuildControlDots();
        }

        void RebuildControlDots()
        {
            _dots.Clear();
            Children.Clear();
            // Example: VisibleCount 7 with Count 4 gives 4 static dots; with Count 20 it gives a
            // 7-dot window.
            _staticDots = Count <= VisibleCount;

            var count = _staticDots ? Count : VisibleCount;

            // Assigning here raises the SelectedIndex callback, so UpdateDots runs while the dot
            // list has just been cleared.
            if (SelectedIndex > Count - 1)
            {
                SelectedIndex = Count - 1;
            }
            _previousIndex = SelectedIndex;

            for (var i = 0; i < count; i++)
            {
                // Only dot 0 starts with the selected look; UpdateCurrentHighlightedIndicator
                // recolors every dot at the end of this method.
                var dotSettings = GetDotSettingsByIndex(i == 0);

                var dot = new BoxView
                {
                    WidthRequest = dotSettings.Width,
                    HeightRequest = dotSettings.Height,
                    CornerRadius = dotSettings.Radius,
                    VerticalOptions = LayoutOptions.Center
                };

                dot.SetDynamicResource(BoxView.ColorProperty, dotSettings.DynamicColorKey);

                _dots.Add(dot);
                Children.Add(dot);
            }

            if (!_staticDots)
            {
                for (var i = 0; i < _dots.Count; i++)
                {
                    var dot = _dots[i];
                    // Example with 7 dots, middle 3: dots 2 to 4 stay at 1.0, dots 1 and 5 get
                    // 0.7, and dots 0 and 6 get 0.533.
                    var distance = System.Math.Abs(_dots.Count / 2 - i);
                    var scale = 1.0;
                    if (distance > 1)
                    {
                        scale = (1.0 / distance) + DOTS_BASE_SCALE;
                    }

                    dot.Scale = scale;
                }
            }

            UpdateCurrentHighlightedIndicator(false);
            UpdateDotsOpacity();
        }

        void UpdateDots()
        {
            // Aborting leaves dots mid-slide, so color, opacity and TranslationX are snapped to
            // their resting state before the new index is handled.
            if (this.AnimationIsRunning(SLIDE_ANIMATION))
            {
                this.AbortAnimation(SLIDE_ANIMATION);

                UpdateCurrentHighlightedIndicator();
                UpdateDotsOpacity();

                foreach (var dot in _dots) dot.TranslationX = 0;
            }

            // The revert re-enters UpdateDots through the property callback; the index then equals
            // _previousIndex, so that pass only refreshes.
            if (SelectedIndex > Count - 1 || SelectedIndex < 0)
            {
                SelectedIndex = _previousIndex;
                return;
            }

            if (_previousIndex == SelectedIndex)
            {
                UpdateCurrentHighlightedIndicator();
                UpdateDotsOpacity();
                return;
            }

            _isForward = _previousIndex < SelectedIndex;

            if (!_staticDots)
            {
                // If the selection is moving in the direction it was before, the offset
                // is increased instead of having to catch up by two
                var shouldShiftDotsOffset = (_currentSelectedIndicator == 1 && _isForward ||
                                             _currentSelectedIndicator == -1 && !_isForward);

                var _minSelectedIndicator = -1;
                var _maxSelectedIndicator = 1;

                // Example with 7 dots: the indicator goes -1, 0, 1 over three forward steps. A
                // fourth forward step keeps it at 1 and runs the shift below.
                _currentSelectedIndicator = _isForward
                    ? System.Math.Min(_currentSelectedIndicator + 1, _maxSelectedIndicator)
                    : System.Math.Max(_currentSelectedIndicator - 1, _minSelectedIndicator);

                if (shouldShiftDotsOffset)
                {
                    // Every dot animates its scale on the same 0..1 timeline; all but the dot
                    // leaving the window also slide.
                    var shiftAnimation = new Animation();

                    for (var i = 0; i < _dots.Count; i++)
                    {
                        var dot = _dots[i];
                        var dotSettings = GetDotSettingsByIndex(false);

                        // Going forward, this is the distance of slot i-1; going backward, of slot
                        // i+1. Example with 7 dots going forward: dot 2 scales from 1.0 to 0.7
                        // (slot 1).
                        var currentDistance = System.Math.Abs(_dots.Count / 2 - i + (_isForward ? 1 : -1));

                        var currentScale = 1.0;
                        if (currentDistance > 1 && !_staticDots)
                        {
                            currentScale = (1.0 / currentDistance) + DOTS_BASE_SCALE;
                        }

                        var previousDistance = System.Math.Abs(_dots.Count / 2 - i);

                        var previousScale = 1.0;
                        if (previousDistance > 1 && !_staticDots)
                        {
                            previousScale = (1.0 / previousDistance) + DOTS_BASE_SCALE;
                        }

                        // Passing true puts the highlight one step further, up to ±2, on the dot
                        // that is sliding into the edge slot.
                        UpdateCurrentHighlightedIndicator(true);

                        // The finish callback restores the original scale, so after the slide each
                        // dot is back in its own slot.
                        shiftAnimation.Add(0, 1, new Animation(s => dot.Scale = s, previousScale, currentScale, null, () => dot.Scale = previousScale));

                        // Each moving dot travels one slot (dot width plus Spacing): left when
                        // going forward, right when going backward. The dot leaving the window
                        // stays put and is made invisible.
                        if (!(i == 0 && _isForward) && !(i == _dots.Count - 1 && !_isForward))
                            shiftAnimation.Add(0, 1, new Animation(d => dot.TranslationX = d, 0, (dotSettings.Width + Spacing) * (_isForward ? -1 : 1), Easing.Linear, () => dot.TranslationX = 0));

                        if (i == 0 && _isForward)
                        {
                            dot.Opacity = 0;
                        }
                        else if (i == _dots.Count - 1 && !_isForward)
                        {
                            dot.Opacity = 0;
                        }

                        dot.SetDynamicResource(BoxView.ColorProperty, dotSettings.DynamicColorKey);
                    }

                    // Set before Commit so that a change arriving during the slide measures its
                    // direction from the new index.
                    _previousIndex = SelectedIndex;

                    // Runs 16 ms frames over 200 ms with CubicOut. On finish, opacity and
                    // highlight are recomputed from the stored indicator.
                    shiftAnimation.Commit(this, SLIDE_ANIMATION, 16, 200, Easing.CubicOut, (d, f) =>
                    {
                        UpdateDotsOpacity();

                        UpdateCurrentHighlightedIndicator();
                    });
                }
                else
                {
                    // SelectedIndex and the indicator moved by the same step, so the hide counts
                    // in UpdateDotsOpacity are unchanged and only the color moves.
                    _previousIndex = SelectedIndex;
                    UpdateCurrentHighlightedIndicator();
                }
            }
            else
            {
                UpdateCurrentHighlightedIndicator();
                UpdateDotsOpacity();
            }
        }

        /// <summary>
        /// Hides window dots that would stand for pages before 0 or after Count - 1. Example with 7
        /// dots and Count 20: SelectedIndex 3 with indicator 1 gives start 2 - 3 + 1 + 1 = 1,
        /// hiding only dot 0.
        /// </summary>
        void UpdateDotsOpacity()
        {
            if (_staticDots)
            {
                foreach (var dot in _dots) dot.Opacity = 1;
                return;
            }

            // Not the middle index: this is the number of dots on each side outside the middle
            // three; 7 dots give 2.
            var middleDotIndex = (_dots.Count - STATIC_DOTS_COUNT) / 2;

            var dotsToHideFromStart = middleDotIndex - SelectedIndex + _currentSelectedIndicator + 1;
            var dotsToHideFromEnd = middleDotIndex - (Count - 1 - SelectedIndex) - _currentSelectedIndicator + 1;

            // Capped so that no more than the outer side dots are hidden. Negative counts hide
            // nothing.
            if (dotsToHideFromStart > middleDotIndex) dotsToHideFromStart = middleDotIndex;
            if (dotsToHideFromEnd > middleDotIndex) dotsToHideFromEnd = middleDotIndex;

            // The first half only checks the start count and the second half only the end count.
            for (var i = 0; i < _dots.Count / 2; i++)
            {
                var dot = _dots[i];
                dot.Opacity = i < dotsToHideFromStart ? 0 : 1;
            }

            for (var i = _dots.Count / 2; i < _dots.Count; i++)
            {
                var dot = _dots[i];
                dot.Opacity = i >= _dots.Count - dotsToHideFromEnd ? 0 : 1;
            }
        }

        /// <summary>
        /// Colors one dot with the selected look and the rest with the other look. Static dots
        /// follow SelectedIndex directly; window dots use the middle plus the offset.
        /// </summary>
        void UpdateCurrentHighlightedIndicator(bool animating = false)
        {
            if (_staticDots)
            {
                for (var i = 0; i < _dots.Count; i++)
                {
                    var dot = _dots[i];
                    dot.SetDynamicResource(BoxView.ColorProperty, GetDotSettingsByIndex(SelectedIndex == i).DynamicColorKey);
                }

                return;
            }

            var currentSelectedIndicator = _currentSelectedIndicator;
            if (animating)
            {
                var _minSelectedIndicator = -2;
                var _maxSelectedIndicator = 2;

                currentSelectedIndicator = _isForward
                    ? System.Math.Min(currentSelectedIndicator + 1, _maxSelectedIndicator)
                    : System.Math.Max(currentSelectedIndicator - 1, _minSelectedIndicator);
            }

            var currentDotIndex = _dots.Count / 2 + currentSelectedIndicator;

            for (var i = 0; i < _dots.Count; i++)
            {
                var dot = _dots[i];
                dot.SetDynamicResource(BoxView.ColorProperty, GetDotSettingsByIndex(currentDotIndex == i).DynamicColorKey);
            }
        }

        /// <summary>
        /// True gives the selected look, false the look for every other dot.
        /// </summary>
        DotSettings GetDotSettingsByIndex(bool highlighted = true)
        {
            if (!highlighted)
            {
                return _nearSelectedDotSettings;
            }
            return _selectedDotSettings;
        }
    }
}
