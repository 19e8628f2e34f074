/*
 * Presets that fill a BaseSnrtLoadingErrorViewModel with texts, image names, analytics event names
 * and a page name for a loading-error screen. There are two timeout variants, which differ only in
 * the secondary action (got it or retry), and one out-of-stock variant. Every preset uses
 * save-for-later as the main action. Fields a preset does not set, such as ImageUrl in the timeout
 * presets, keep whatever value they had before.
 */
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.ViewModels.TormeTor;

namespace Dralevik.Mobile.Extensions
{
    public static class TormeTorExtension
    {
        /// <summary>
        /// The secondary button shows Got it and reports "got_it"; icon, placeholder and
        /// failed-load image all use the timeout icon.
        /// </summary>
        public static void SetBaseSnrtLoadingErrorCartBrokenGotIt(this BaseSnrtLoadingErrorViewModel context)
        {
            context.Description = AppResources.SnrtLoadingTimeoutDescription;
            context.SecondaryDescription = AppResources.SnrtLoadingTimeoutSecondaryDescription;
            context.MainActionDescription = AppResources.SaveForLater;
            context.SecondaryActionDescription = AppResources.GotIt;
            context.IconSource = "ic_snrt_loading_timeout";
            context.PlaceholderImageName = "ic_snrt_loading_timeout";
            context.FailedLoadedImageName = "ic_snrt_loading_timeout";
            context.AloomaMainActionEvent = "save";
            context.AloomaSecondaryActionEvent = "got_it";
            context.PageName = "kp_general_error";
        }

        /// <summary>
        /// Identical to the got-it preset except that the secondary label and its event are retry.
        /// </summary>
        public static void SetBaseSnrtLoadingErrorCartBrokenRetry(this BaseSnrtLoadingErrorViewModel context)
        {
            context.Description = AppResources.SnrtLoadingTimeoutDescription;
            context.SecondaryDescription = AppResources.SnrtLoadingTimeoutSecondaryDescription;
            context.MainActionDescription = AppResources.SaveForLater;
            context.SecondaryActionDescription = AppResources.Retry;
            context.IconSource = "ic_snrt_loading_timeout";
            context.PlaceholderImageName = "ic_snrt_loading_timeout";
            context.FailedLoadedImageName = "ic_snrt_loading_timeout";
            context.AloomaMainActionEvent = "save";
            context.AloomaSecondaryActionEvent = "retry";
            context.PageName = "kp_general_error";
        }

        /// <summary>
        /// Uses its own description texts, a continue-shopping secondary action and the
        /// "kp_outofstock_error" page name.
        /// </summary>
        public static void SetBaseSnrtLoadingErrorOutOfStock(this BaseSnrtLoadingErrorViewModel context, string imageUrl)
        {
            context.Description = AppResources.SnrtLoadingOutOfStockDescription;
            context.SecondaryDescription = AppResources.SnrtLoadingOutOfStockSecondaryDescription;
            context.MainActionDescription = AppResources.SaveForLater;
            context.SecondaryActionDescription = AppResources.ContinueShopping;
            context.AloomaMainActionEvent = "save";
            context.AloomaSecondaryActionEvent = "continue_shopping";
            context.PlaceholderImageName = "ic_snrt_loading_1";
            context.FailedLoadedImageName = "ic_snrt_loading_1";
            context.PageName = "kp_outofstock_error";

            // With no URL a bundled icon is shown. With a URL, only ImageUrl is set and IconSource
            // keeps its previous value.
            if (string.IsNullOrEmpty(imageUrl))
            {
                context.IconSource = "ic_snrt_loading_1";
            }
            else
            {
                context.ImageUrl = imageUrl;
            }
        }
    }
}
