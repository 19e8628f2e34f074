/*
 * A group header that keeps a collapsed or expanded flag, flips it on each tap and reports the new
 * value through CollapseCommand. IsCollapsed is two-way and starts true, so a bound source sees
 * every tap. The arrow image is turned only from the tap handler, at the same time as the flag
 * changes.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Group header with the group's title and an arrow; a tap flips IsCollapsed, turns the arrow
    /// and runs CollapseCommand with the new state.
    /// </summary>
    public class NotificationGroupCollapser : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(NotificationGroupCollapser), null);

        /// <summary>
        /// Default true: groups start collapsed, matching the arrow's initial unrotated position.
        /// </summary>
        public static readonly BindableProperty IsCollapsedProperty = BindableProperty.Create(nameof(IsCollapsed), typeof(bool), typeof(NotificationGroupCollapser), true, BindingMode.TwoWay);

        public static readonly BindableProperty CollapseCommandProperty = BindableProperty.Create(nameof(CollapseCommand), typeof(ICommand), typeof(NotificationGroupCollapser));

        private readonly Image _arrowImage;

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public bool IsCollapsed
        {
            get => (bool)GetValue(IsCollapsedProperty);
            set => SetValue(IsCollapsedProperty, value);
        }

        public ICommand CollapseCommand
        {
            get => (ICommand)GetValue(CollapseCommandProperty);
            set => SetValue(CollapseCommandProperty, value);
        }

        public NotificationGroupCollapser()
        {
            var titleLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 12
            };
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));

            _arrowImage = new Image
            {
                WidthRequest = 10,
                VerticalOptions = LayoutOptions.Center
            };
            _arrowImage.SetDynamicResource(Image.SourceProperty, "DynamicArrowDownImageName");

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnTapped;
            // The recognizer sits on the whole view, so a tap on either the title or the arrow
            // counts.
            GestureRecognizers.Add(tapGestureRecognizer);

            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 5,
                Children = { titleLabel, _arrowImage }
            };
        }

        private void OnTapped(object sender, EventArgs e)
        {
            // The flip comes first so that both the arrow angle and the command parameter use the
            // new state.
            IsCollapsed = !IsCollapsed;

            // At rest the arrow points down while collapsed and up while expanded.
            _arrowImage.CancelAnimations();
            // Earlier rotations are cancelled just above, so quick repeated taps do not run two
            // rotations against each other; this one takes 250 ms to reach 0 or 180 degrees.
            _arrowImage.RotateTo(IsCollapsed ? 0 : 180, 250, Easing.CubicIn);

            // Passes the new IsCollapsed, for example false right after a collapsed group is
            // opened; nothing runs when the command is unset or refuses.
            if (CollapseCommand?.CanExecute(IsCollapsed) == true)
            {
                CollapseCommand.Execute(IsCollapsed);
            }
        }
    }
}
