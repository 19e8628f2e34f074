/*
 * XAML markup extension that turns a short icon name into an embedded SVG resource path; for
 * example, Source "cart" gives Dralevik.Mobile.Resources.Svg.cart.svg.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Extensions
{
    [ContentProperty(nameof(Source))]
    public class SkiaIconSourceExtension : IMarkupExtension
    {
        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return $"Dralevik.Mobile.Resources.Svg.{Source}.svg";
        }
    }
}
