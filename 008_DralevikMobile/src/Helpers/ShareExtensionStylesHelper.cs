using System;
using Dralevik.Mobile.Styles;

namespace Dralevik.Mobile.Helpers
{
    /// <summary>
    /// Singleton styles helper for the share extension, built on TormeTorExtensionStyles.
    /// </summary>
    public class ShareExtensionStylesHelper : StylesHelper
    {
        /// <summary>
        /// Lazy defaults to thread-safe creation, so concurrent first access builds only one
        /// instance.
        /// </summary>
        private static readonly Lazy<ShareExtensionStylesHelper> _lazy = new Lazy<ShareExtensionStylesHelper>(() => new ShareExtensionStylesHelper());

        public static ShareExtensionStylesHelper Instance => _lazy.Value;

        private ShareExtensionStylesHelper() : base(new TormeTorExtensionStyles())
        { }
    }
}
