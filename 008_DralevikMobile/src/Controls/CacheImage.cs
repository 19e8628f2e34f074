/*
 * Sets the image's Source in UpdateSource, which runs whenever the address, cache mode,
 * placeholder or failed-image name changes, and whenever SetImageLoadingEnabled flips the loading
 * switch. UpdateSource checks in order: the placeholder while loading is off, then the failed
 * image (or the placeholder) for a blank address, then a UriImageSource for http and https
 * addresses with caching tied to CacheMode, and otherwise the raw string as a named image. A
 * fade-in follows the last two cases when IsFadeTransitionEnabled is set.
 */
using System;
using Dralevik.Mobile.Enums;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Image loaded from ImageUrl, kept in the local image cache for LocalSave. The placeholder
    /// shows while loading is switched off, the failed image when there is no usable address.
    /// </summary>
    public class CacheImage : Image
    {
        private const uint FADE_DURATION = 250;

        public static readonly BindableProperty ImageUrlProperty = BindableProperty.Create(nameof(ImageUrl), typeof(string), typeof(CacheImage), null, propertyChanged: OnSourcePropertyChanged);

        public static readonly BindableProperty CacheModeProperty = BindableProperty.Create(nameof(CacheMode), typeof(ImageCache), typeof(CacheImage), ImageCache.None, propertyChanged: OnSourcePropertyChanged);

        public static readonly BindableProperty PlaceholderImageNameProperty = BindableProperty.Create(nameof(PlaceholderImageName), typeof(string), typeof(CacheImage), null, propertyChanged: OnSourcePropertyChanged);

        public static readonly BindableProperty FailedLoadedImageNameProperty = BindableProperty.Create(nameof(FailedLoadedImageName), typeof(string), typeof(CacheImage), null, propertyChanged: OnSourcePropertyChanged);

        /// <summary>
        /// Has no change callback, so switching it on affects only the next source update.
        /// </summary>
        public static readonly BindableProperty IsFadeTransitionEnabledProperty = BindableProperty.Create(nameof(IsFadeTransitionEnabled), typeof(bool), typeof(CacheImage), false);

        /// <summary>
        /// A plain field rather than a bindable property, changed only through
        /// SetImageLoadingEnabled. Images load by default.
        /// </summary>
        private bool _isImageLoadingEnabled = true;

        public string ImageUrl
        {
            get => (string)GetValue(ImageUrlProperty);
            set => SetValue(ImageUrlProperty, value);
        }

        public ImageCache CacheMode
        {
            get => (ImageCache)GetValue(CacheModeProperty);
            set => SetValue(CacheModeProperty, value);
        }

        public string PlaceholderImageName
        {
            get => (string)GetValue(PlaceholderImageNameProperty);
            set => SetValue(PlaceholderImageNameProperty, value);
        }

        public string FailedLoadedImageName
        {
            get => (string)GetValue(FailedLoadedImageNameProperty);
            set => SetValue(FailedLoadedImageNameProperty, value);
        }

        public bool IsFadeTransitionEnabled
        {
            get => (bool)GetValue(IsFadeTransitionEnabledProperty);
            set => SetValue(IsFadeTransitionEnabledProperty, value);
        }

        /// <summary>
        /// Lets lists stop loading images while they scroll fast; turning loading back on loads
        /// the current address.
        /// </summary>
        public void SetImageLoadingEnabled(bool enabled)
        {
            // Setting the same value again returns early and does not rebuild the source.
            if (_isImageLoadingEnabled == enabled)
            {
                return;
            }

            _isImageLoadingEnabled = enabled;
            UpdateSource();
        }

        private static void OnSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((CacheImage)bindable).UpdateSource();
        }

        private void UpdateSource()
        {
            if (!_isImageLoadingEnabled)
            {
                Source = PlaceholderImageName;
                return;
            }

            if (string.IsNullOrWhiteSpace(ImageUrl))
            {
                // The ?? falls back to the placeholder only when the failed name is null; an empty
                // failed name is used as it is.
                Source = FailedLoadedImageName ?? PlaceholderImageName;
                return;
            }

            // Addresses that are absolute but not web, such as ftp, fail the scheme check and are
            // treated as image names, just like relative paths.
            if (Uri.TryCreate(ImageUrl, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                // The image is cached on disk only for ImageCache.LocalSave; every other mode
                // loads without caching.
                Source = new UriImageSource
                {
                    Uri = uri,
                    CachingEnabled = CacheMode == ImageCache.LocalSave
                };
            }
            else
            {
                // Not a web address: the value names a bundled image.
                Source = ImageUrl;
            }

            if (IsFadeTransitionEnabled)
            {
                // Each new address-based source starts invisible and fades in over 250 ms. The
                // fade is started but not awaited.
                Opacity = 0;
                this.FadeTo(1, FADE_DURATION);
            }
        }
    }
}
