/*
 * Approximates a blur on Android by painting the element's background with a translucent white or
 * black. The color is picked from the element's attached BlurStyle.
 */
using System;
using Android.Graphics;
using Dralevik.Mobile.Droid.Effects;
using Dralevik.Mobile.Effects;
using Dralevik.Mobile.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;

namespace Dralevik.Mobile.Droid.Effects
{
    public class BlurEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            // get attached properties
            var blurStyle = Dralevik.Mobile.Effects.BlurEffect.GetBlurStyle(Element);
            var blurAmount = Dralevik.Mobile.Effects.BlurEffect.GetBlurAmount(Element);

            // set background blur effect
            ((VisualElement)Element).BackgroundColor = GetColorForBlurStyle(blurStyle, blurAmount);
        }

        /// <summary>
        /// Light and ExtraLight give white at 0.8 and 0.9 alpha, Dark and ExtraDark give black at
        /// the same alphas, and Prominent and Regular give white at 0.95. Any other value throws
        /// ArgumentOutOfRangeException, which surfaces from OnAttached.
        /// </summary>
        private Color GetColorForBlurStyle(BlurStyle blurStyle, double blurAmount)
        {
            switch (blurStyle)
            {
                case BlurStyle.Light:
                    return new Color(255, 255, 255, 0.8);

                case BlurStyle.ExtraLight:
                    return new Color(255, 255, 255, 0.9);

                case BlurStyle.Dark:
                    return new Color(0, 0, 0, 0.8);

                case BlurStyle.ExtraDark:
                    return new Color(0, 0, 0, 0.9);

                case BlurStyle.Prominent:
                case BlurStyle.Regular:
                    // https://developer.apple.com/documentation/uikit/uivisualeffectview/2890256-init
                    return new Color(255, 255, 255, 0.95);

                default:
                    throw new ArgumentOutOfRangeException(nameof(blurStyle), blurStyle, null);
            }
        }

        /// <summary>
        /// Nothing is undone on detach, so the background color set on attach stays.
        /// </summary>
        protected override void OnDetached()
        {
        }
    }
}
