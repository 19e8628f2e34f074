/*
 * Shows content in a top-aligned grid that starts transparent at an appearing position, then fades
 * in while sliding to a target Y. A full-size overlay behind it catches taps outside the content;
 * a tap removes the overlay and raises Closed. Disappearing is posted to the main thread and
 * returns at once, so callers do not wait for the slide, and the content is removed from the
 * parent after it finishes.
 */
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Dralevik.Mobile.Popups.Base
{
    public class DropDownPopupStrategy : IPopupStrategy
    {
        private readonly double _yPosition;
        protected Grid _contentLayout;
        private Grid _parent;
        private BoxView _overlayView;

        public IList<View> Content => _contentLayout.Children;

        public event EventHandler Closed;

        public DropDownPopupStrategy(double yPosition, double appearingPosition)
        {
            _yPosition = yPosition;
            _contentLayout = new Grid
            {
                Opacity = 0,
                VerticalOptions = LayoutOptions.Start
            };
            // The start position for the slide; the target Y is kept separately in _yPosition.
            _contentLayout.TranslationY = appearingPosition;
        }


        public void Initialize(Grid view)
        {
            _parent = view;

            _overlayView = new BoxView
            {
                VerticalOptions=LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
            };
            // The overlay has no background, so it catches taps without visibly covering the
            // screen.
            _overlayView.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnOverlayTapped) });

            _parent.Children.Add(_overlayView);
            _parent.Children.Add(_contentLayout);
            
        }

        private void OnOverlayTapped()
        {
            Close();
        }

        public void RecalculateSize(double width, double height)
        {
        }

        public Task StartAppearingAsync()
        {
            // The 200 ms fade ends before the 300 ms slide, and the returned task finishes when
            // both are done.
            return Task.WhenAll(_contentLayout.TranslateTo(0,_yPosition, 300, Easing.SinOut), _contentLayout.FadeTo(1, 200, Easing.CubicIn));
        }

        public Task StartDisappearingAsync()
        {
            // Grid is a Layout<View>, so this branch runs whenever Initialize has stored the
            // parent.
            if (_parent is Layout<View> layout)
            {
                _parent.GestureRecognizers.Clear();
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await _contentLayout.TranslateTo(0, _yPosition, 300, Easing.SinIn);
                    layout.Children.Remove(_contentLayout);
                });
            }

            return Task.CompletedTask;
        }

        protected void Close()
        {
            // Removing the overlay first stops further outside taps from calling Close again.
            _parent.Children.Remove(_overlayView);
            _contentLayout.GestureRecognizers.Clear();
            Closed?.Invoke(this, EventArgs.Empty);
        }
    }
}
