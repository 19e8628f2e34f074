/*
 * Provides one lazily created, app-wide StylesHelper built over ApplicationStyles; the private
 * constructor makes Instance the only way to obtain it.
 */
using System;
using Dralevik.Mobile.Styles;

namespace Dralevik.Mobile.Helpers
{
    public class ApplicationStylesHelper : StylesHelper
    {
        private static readonly Lazy<ApplicationStylesHelper> _lazy = new Lazy<ApplicationStylesHelper>(() => new ApplicationStylesHelper());

        public static ApplicationStylesHelper Instance => _lazy.Value;

        private ApplicationStylesHelper() : base(new ApplicationStyles())
        {
        }
    }
}
