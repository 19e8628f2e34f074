/*
 * A tappable frame that flips a collapsed/expanded flag, updates its label text and spins its
 * arrow image, then passes the new state to a bound command. Each tap changes the flag and starts
 * the animation at once. It then replaces any pending timer, so the command runs later from the
 * timer callback.
 */
using System;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OldNotificationGroupCollapser : Frame
    {
        #region Private

        /// <summary>
        /// Delay passed to the timer between a tap and running CollapseCommand.
        /// </summary>
        const int TAPPED_INTERVAL = 100;

        DralevikTimer _timer;

        #endregion


        #region Binding properties

        /// <summary>
        /// Defaults to true, which matches the constructor's zero rotation and ShowMore text;
        /// TwoWay lets the flipped value flow back to the bound source.
        /// </summary>
        public static BindableProperty IsCollapsedProperty = BindableExtensions.Create<bool, NotificationGroupCollapser>("IsCollapsed", true, BindingMode.TwoWay, null);
        public bool IsCollapsed
        {
            get => (bool)GetValue(IsCollapsedProperty);
            set => SetValue(IsCollapsedProperty, value);
        }

        public static BindableProperty CollapseCommandProperty = BindableExtensions.Create<ICommand, NotificationGroupCollapser>("CollapseCommand", null, BindingMode.OneWay, null);
        public ICommand CollapseCommand
        {
            get => (ICommand)GetValue(CollapseCommandProperty);
            set => SetValue(CollapseCommandProperty, value);
        }

        #endregion


        #region Ctor

        public OldNotificationGroupCollapser()
        {
            InitializeComponent();

            arrowImage.Rotation = 0;
            collapseLabel.Text = AppResources.ShowMore;
        }


        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName]string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
        }

        #endregion


        #region Events handlers

        void OnTapGestureRecognizerTapped(object sender, EventArgs e)
        {
            OnProcessTapped();

            // A timer still pending from an earlier tap is disposed before the new one is created,
            // so the field only ever holds the latest.
            _timer?.Dispose();

            _timer = new DralevikTimer(state =>
            {
                // Reads IsCollapsed when the callback runs, not at tap time.
                CollapseCommand?.Execute(IsCollapsed);
            }, TAPPED_INTERVAL, 0, false);
        }

        void OnProcessTapped()
        {
            IsCollapsed = !IsCollapsed;
            collapseLabel.Text = IsCollapsed ? AppResources.ShowMore : AppResources.ShowLess;
            Animation animation = new Animation(delegate (double delta)
            {
                // delta runs from 0 to 180, so collapsing turns the arrow from 180 back to 0 and
                // expanding turns it from 0 to 180.
                arrowImage.Rotation = IsCollapsed ? 180 - delta : delta;
            }, 0, 180, Easing.CubicIn);
            // The animation lasts 250 ms.
            animation.Commit(this, "ExpandAnimation", 300u, 250, Easing.SinIn, null, null);
        }

        #endregion
    }
}
