/*
 * Holds the animation file names the app plays, as read-only properties. Most return a fixed name.
 * SignupAnimationSource and EmptySearchAnimationSource pass their default through
 * GetEventAnimation, which substitutes the temporary animation until an end date set in the static
 * constructor. WithdrawAnimationSource reuses the good-result animation, and AnimationSizeHelper
 * keys its sizes on two of these names.
 */
using System;

namespace Dralevik.Mobile.Helpers
{
    public static class AnimationSourceProvider
    {
        private static readonly Random Random;

        private static readonly DateTime TemporaryAnimationEndDate;

        /// <summary>
        /// GetEventAnimation returns this in place of a default while the current local time is
        /// before TemporaryAnimationEndDate.
        /// </summary>
        private static string TemporaryAnimation => "holidays_pride_animation.json";

        public static string PullDownToRefreshLoadingIndicatorAnimationSource => "refresh_loading_indicator.json";

        public static string LoadingIndicatorAnimationSource => "content_loading_indicator.json";

        public static string ProgressBar => "progress_bar.json";

        public static string BuyAnimationSource => "buy_gradient_animation.json";

        public static string SwipeToBuyAnimationSource => "swipe_to_buy_animation.json";

        public static string LoadingButtonAnimationSource => "loading_button_background_animation.json";

        public static string SimpleLoadingAnimationSource => "simple_loading_animation.json";

        public static string LaunchAnimationSource => "karma_launch_animation.json";

        public static string StoreReviewAnimationSource => "store_review_animation.json";

        public static string CongratulationAnimationSource => "congratulation_animation.json";

        public static string ConfettiAnimationSource => "confetti_animation.json";

        public static string SignupAnimationSource => GetEventAnimation("signup_animation.json");

        public static string ContinueAsGuestAnimationSource => "continue_guest_animation.json";

        public static string CouponFoundAnimationSource => "coupon_found_animation.json";

        public static string WalkthroughSavedItemAnimationSource => "walkthrough_saveditem.json";

        public static string WalkthroughAlertsAnimationSource => "walkthrough_alerts_animation.json";

        /// <summary>
        /// Aliases GoodAnimationSource, so changing that file name changes the withdraw animation
        /// too.
        /// </summary>
        public static string WithdrawAnimationSource => GoodAnimationSource;

        public static string GoodAnimationSource => "karma_good_animation.json";

        public static string BadAnimationSource => "karma_bad_animation.json";

        public static string ConnectionLostAnimation => "connection_lost_animation.json";

        public static string UnderMaintenanceAnimation => "under_maintenance_animation.json";

        public static string EmptyNotificationsAnimation => "empty_notification_animation.json";

        public static string EmptyMyItemsAnimation => "empty_myitems_animation.json";

        public static string NotificationsPopupAnimation => "notifications_popup_animation.json";

        /// <summary>
        /// Falls back to the bad-result animation once the temporary period is over.
        /// </summary>
        public static string EmptySearchAnimationSource => GetEventAnimation(BadAnimationSource);

        static AnimationSourceProvider()
        {
            TemporaryAnimationEndDate = new DateTime(2020, 7, 1);
            // The seed is the current tick count cast to int, which keeps only its low 32 bits.
            Random = new Random((int)DateTime.Now.Ticks);
        }

        private static string GetEventAnimation(string defaultAnimationSource)
        {
            // Compared against DateTime.Now, so the switch follows the device's local time, and
            // every property read evaluates it again.
            return DateTime.Now < TemporaryAnimationEndDate ? TemporaryAnimation : defaultAnimationSource;
        }
    }
}
