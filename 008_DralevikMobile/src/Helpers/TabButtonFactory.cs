/*
 * Builds a new bottom-bar button for a tab type through a static table of factory methods. Each
 * button starts with its inactive image attached as a dynamic resource and keeps both image keys
 * for switching. Badge and title values come either from fixed settings or from bindings, which
 * resolve against whatever BindingContext the button later receives.
 */
using System;
using System.Collections.Generic;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dralevik.Mobile.Helpers
{
    public static class TabButtonFactory
    {
        /// <summary>
        /// Holds seven tab types; Create returns null for any other TabType value.
        /// </summary>
        private static readonly Dictionary<TabType, Func<BottomTabButton>> _mapper = new Dictionary<TabType, Func<BottomTabButton>>
        {
            { TabType.Home, GetHomeButton },
            { TabType.Coupons, GetCouponsButton },
            { TabType.MyItems, GetMyItemsButton },
            { TabType.Notifications, GetNotificationsButton },
            { TabType.Profile, GetProfileButton },
            { TabType.Wallet, GetWalletButton },
            { TabType.Stores, GetStoresButton },
        };

        public static BottomTabButton Create(TabType type)
        {
            if (!_mapper.TryGetValue(type, out var creator))
            {
                return null;
            }

            // Each call runs the factory again, so callers get a new button rather than a shared
            // instance.
            return creator?.Invoke();
        }

        private static BottomTabButton GetHomeButton()
        {
            // Home, My Items and Stores hide the badge explicitly, while Coupons keeps the
            // control's default.
            var result = new BottomTabButton
            {
                IsBadgeVisible = false,
                ActiveImageNameKey = "DynamicActiveHomeImageName",
                InactiveImageNameKey = "DynamicInactiveHomeImageName"
            };
            // Attached as a dynamic resource, so the image follows later changes to that resource
            // key.
            result.SetDynamicResource(BottomTabButton.ButtonImageSourceProperty, "DynamicInactiveHomeImageName");

            return result;
        }

        private static BottomTabButton GetCouponsButton()
        {
            var result = new BottomTabButton
            {
                ActiveImageNameKey = "DynamicActiveCouponsImageName",
                InactiveImageNameKey = "DynamicInactiveCouponsImageName"
            };
            result.SetDynamicResource(BottomTabButton.ButtonImageSourceProperty, "DynamicInactiveCouponsImageName");

            return result;
        }

        private static BottomTabButton GetMyItemsButton()
        {
            var result = new BottomTabButton
            {
                IsBadgeVisible = false,
                ActiveImageNameKey = "DynamicActiveMyItemsImageName",
                InactiveImageNameKey = "DynamicInactiveMyItemsImageName"
            };
            result.SetDynamicResource(BottomTabButton.ButtonImageSourceProperty, "DynamicInactiveMyItemsImageName");

            return result;
        }

        private static BottomTabButton GetNotificationsButton()
        {
            // The badge colour is read once from resources at creation, unlike the Profile badge
            // colour, which tracks a dynamic resource.
            var result = new BottomTabButton
            {
                ActiveImageNameKey = "DynamicActiveNotificationsImageName",
                InactiveImageNameKey = "DynamicInactiveNotificationsImageName",
                BadgeColor = ResourcesHelper.GetResource<Color>("BadgePinkColor")
            };
            result.SetDynamicResource(BottomTabButton.ButtonImageSourceProperty, "DynamicInactiveNotificationsImageName");
            // Badge text and visibility take values only once a binding context providing
            // CurrentTabViewModel is set on the button.
            result.SetBinding(BottomTabButton.BadgeTextProperty, new Binding("CurrentTabViewModel.NotificationCountText"));
            result.SetBinding(BottomTabButton.IsBadgeVisibleProperty, new Binding("CurrentTabViewModel.NotificationCountTextIsVisible"));

            return result;
        }

        private static BottomTabButton GetProfileButton()
        {
            // Uses the warning badge style. Its colour tracks the DynamicPinkColor resource and
            // its visibility is bound to NotificationBadgeIsVisible.
            var result = new BottomTabButton
            {
                IsWarningBadge = true,
                ActiveImageNameKey = "DynamicActiveProfileImageName",
                InactiveImageNameKey = "DynamicInactiveProfileImageName"
            };
            result.SetDynamicResource(BottomTabButton.ButtonImageSourceProperty, "DynamicInactiveProfileImageName");
            result.SetDynamicResource(BottomTabButton.BadgeColorProperty, "DynamicPinkColor");
            result.SetBinding(BottomTabButton.IsBadgeVisibleProperty, new Binding("NotificationBadgeIsVisible"));

            return result;
        }

        private static BottomTabButton GetWalletButton()
        {
            // Returns a WalletButton subclass. Both image keys name the inactive image, so the
            // icon stays the same when the tab becomes active, and the title shows the bound
            // WalletControlValue.
            var result = new WalletButton
            {
                ActiveImageNameKey = "DynamicInactiveWalletImageName",
                InactiveImageNameKey = "DynamicInactiveWalletImageName"
            };
            result.SetDynamicResource(BottomTabButton.ButtonImageSourceProperty, "DynamicInactiveWalletImageName");
            result.SetBinding(BottomTabButton.TitleProperty, new Binding("WalletControlValue"));

            return result;
        }

        private static BottomTabButton GetStoresButton()
        {
            var result = new BottomTabButton
            {
                IsBadgeVisible = false,
                ActiveImageNameKey = "DynamicActiveStoresImageName",
                InactiveImageNameKey = "DynamicInactiveStoresImageName"
            };
            result.SetDynamicResource(BottomTabButton.ButtonImageSourceProperty, "DynamicInactiveStoresImageName");

            return result;
        }
    }
}
