/*
 * Draws five star glyphs and recolors them when RatingValue changes, filling the first n stars,
 * where n is the rating rounded half away from zero.
 */
using System;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Five stars, as many of them filled as the rating rounded to the nearest whole star.
    /// </summary>
    public class RatingBar : ContentView
    {
        private const int STARS_COUNT = 5;
        private const string STAR_SYMBOL = "★";

        private static readonly Color FilledStarColor = Color.FromHex("#FFC107");
        private static readonly Color EmptyStarColor = Color.FromHex("#DADCE6");

        public static readonly BindableProperty RatingValueProperty = BindableProperty.Create(nameof(RatingValue), typeof(double), typeof(RatingBar), 0d, propertyChanged: OnRatingValueChanged);

        /// <summary>
        /// Kept so the change callback can recolor the existing labels instead of rebuilding the
        /// row.
        /// </summary>
        private readonly Label[] _stars = new Label[STARS_COUNT];

        public double RatingValue
        {
            get => (double)GetValue(RatingValueProperty);
            set => SetValue(RatingValueProperty, value);
        }

        public RatingBar()
        {
            var layout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 2
            };

            for (var i = 0; i < STARS_COUNT; i++)
            {
                // Stars start empty, which matches the default 0, since the change callback does
                // not run for the default.
                _stars[i] = new Label
                {
                    Text = STAR_SYMBOL,
                    FontSize = 16,
                    TextColor = EmptyStarColor
                };
                layout.Children.Add(_stars[i]);
            }

            Content = layout;
        }

        private static void OnRatingValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var ratingBar = (RatingBar)bindable;
            // Away-from-zero rounding makes 2.5 fill 3 stars where banker's rounding would give 2.
            // 3.4 fills 3, values above 5 fill all five, and 0 or below fills none.
            var filledStars = (int)Math.Round((double)newValue, MidpointRounding.AwayFromZero);

            for (var i = 0; i < STARS_COUNT; i++)
            {
                ratingBar._stars[i].TextColor = i < filledStars ? FilledStarColor : EmptyStarColor;
            }
        }
    }
}
