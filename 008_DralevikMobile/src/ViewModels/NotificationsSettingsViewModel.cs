/*
 * Backs two groups of notification toggles, personalized alerts and retailer messages, each split
 * into a mobile and an email channel that the user picks with a tab. Each group keeps two backing
 * lists, one per channel, built from AccountOptionAttributes. It also keeps one visible list,
 * bound to the page, that shows the open channel. Switching tabs saves the visible values into the
 * backing list of the channel on screen, then loads the target channel into the same visible
 * items. GetUpdatedOptions writes every backing list back into the options object, and the toggle
 * items call it through ParentViewModel on each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace Dralevik.Mobile.ViewModels
{
    public class NotificationsSettingsViewModel : BasePageViewModel
    {
        /// <summary>
        /// Set by UpdateNotificationsOptions. GetUpdatedOptions writes the toggle states into it
        /// and returns it.
        /// </summary>
        private AccountOptionAttributes _options;
        /// <summary>
        /// Backing lists have a fixed order by index. Personalized lists hold sale alerts, back in
        /// stock and low in stock. Retailer lists hold promotions, coupons and account activity.
        /// GetUpdatedOptions and both Update*UiData methods rely on these positions.
        /// </summary>
        private List<NotificationPreferencesViewModel> _mobilePersonalizedNotificationsPreferences;
        private List<NotificationPreferencesViewModel> _emailPersonalizedNotificationsPreferences;
        private List<NotificationPreferencesViewModel> _mobileRetailerNotificationsPreferences;
        private List<NotificationPreferencesViewModel> _emailRetailerNotificationsPreferences;
        /// <summary>
        /// Visible lists bound to the page. Only their items get ParentViewModel, so only they
        /// report toggles.
        /// </summary>
        private List<NotificationPreferencesViewModel> _personalizedNotificationsPreferences;
        private List<NotificationPreferencesViewModel> _retailerNotificationsPreferences;
        private ICommand _switchPersonalizedNotificationsTabsCommand;
        private ICommand _switchRetailerNotificationsPreferencesTabsCommand;

        /// <summary>
        /// Called by a toggle item with the options rebuilt by GetUpdatedOptions. If it is unset,
        /// the change is tracked but not passed on.
        /// </summary>
        public Action<AccountOptionAttributes> NotificationsSettingsChangedAction { get; set; }

        #region -- Public Properties --

        public List<NotificationPreferencesViewModel> PersonalizedNotificationsPreferences
        {
            get => _personalizedNotificationsPreferences;
            set => SetField(ref _personalizedNotificationsPreferences, value);
        }

        public List<NotificationPreferencesViewModel> RetailerNotificationsPreferences
        {
            get => _retailerNotificationsPreferences;
            set => SetField(ref _retailerNotificationsPreferences, value);
        }

        public ICommand SwitchPersonalizedNotificationsTabsCommand => _switchPersonalizedNotificationsTabsCommand ?? (_switchPersonalizedNotificationsTabsCommand = new Command<object>(OnSwitchPersonalizedNotificationsTabCommand));

        public ICommand SwitchRetailerNotificationsPreferencesTabsCommand => _switchRetailerNotificationsPreferencesTabsCommand ?? (_switchRetailerNotificationsPreferencesTabsCommand = new Command<object>(OnSwitchRetailerNotificationsPreferencesTabsCommand));

        #endregion

        #region -- Public Methods --

        /// <summary>
        /// The backing lists are rebuilt from the options on every call. The visible lists are
        /// created only while null or empty. After that they are updated in place, so the bound
        /// items stay the same objects and keep their ParentViewModel.
        /// </summary>
        public void UpdateNotificationsOptions(AccountOptionAttributes accountOptionAttributes)
        {
            _options = accountOptionAttributes;
            InitPersonalizedData();
            InitRetailerData();
            if (PersonalizedNotificationsPreferences?.Any() == true)
            {
                UpdatePersonalizedUiData();
            }
            else
            {
                InitPersonalizedUiData();
            }
            if (RetailerNotificationsPreferences?.Any() == true)
            {
                UpdateRetailerUiData();
            }
            else
            {
                InitRetailerUiData();
            }
        }

        /// <summary>
        /// The old and new arguments here are the same list. The visible values are therefore
        /// copied into the open channel's backing list and read back unchanged. Example: with the
        /// mobile tab open and back-in-stock switched on, visible item 1 is true. Mobile backing
        /// item 1 becomes true, and then SendBackInStockMobile becomes true.
        /// </summary>
        public AccountOptionAttributes GetUpdatedOptions()
        {
            // Fails on the null lists if UpdateNotificationsOptions has not run yet.
            var personalizedPreferences = _isMobilePersonalizedOpened ? _mobilePersonalizedNotificationsPreferences : _emailPersonalizedNotificationsPreferences;

            UpdateNotificationsPreferencesData(personalizedPreferences, personalizedPreferences, PersonalizedNotificationsPreferences);

            var retailerPreferences = _isMobileRetailerOpened ? _mobileRetailerNotificationsPreferences : _emailRetailerNotificationsPreferences;

            UpdateNotificationsPreferencesData(retailerPreferences, retailerPreferences, RetailerNotificationsPreferences);

            _options.PersonalizedSalesAlertsMobile = _mobilePersonalizedNotificationsPreferences[0].IsOn;
            _options.SendBackInStockMobile = _mobilePersonalizedNotificationsPreferences[1].IsOn;
            _options.SendLowInStockMobile = _mobilePersonalizedNotificationsPreferences[2].IsOn;
            _options.PersonalizedSalesAlerts = _emailPersonalizedNotificationsPreferences[0].IsOn;
            _options.SendBackInStock = _emailPersonalizedNotificationsPreferences[1].IsOn;
            _options.SendLowInStock = _emailPersonalizedNotificationsPreferences[2].IsOn;
            // Index 1 of the mobile retailer list (coupons) is not written back, since that entry
            // is always built off and disabled. The email entry at index 1 maps to SendCoupons.
            _options.SendPromotionsMobile = _mobileRetailerNotificationsPreferences[0].IsOn;
            _options.SendAccountInformationMobile = _mobileRetailerNotificationsPreferences[2].IsOn;
            _options.SendPromotions = _emailRetailerNotificationsPreferences[0].IsOn;
            _options.SendCoupons = _emailRetailerNotificationsPreferences[1].IsOn;
            _options.SendAccountInformation = _emailRetailerNotificationsPreferences[2].IsOn;
            return _options;
        }

        #endregion

        #region -- Private Helpers --

        /// <summary>
        /// These items carry no ParentViewModel and only hold values. A fresh list replaces the old
        /// one on each call.
        /// </summary>
        private void InitPersonalizedData()
        {
            _mobilePersonalizedNotificationsPreferences = new List<NotificationPreferencesViewModel>
            {
                new MobileNotificationPreferencesViewModel
                {
                    NotificationName = AppResources.MainProfileSaleAlertsText,
                    IsOn = _options.PersonalizedSalesAlertsMobile
                },
                new MobileNotificationPreferencesViewModel
                {
                    NotificationName = AppResources.MainProfileBackInStockAlertsText,
                    IsOn = _options.SendBackInStockMobile
                },
                new MobileNotificationPreferencesViewModel
                {
                    NotificationName = AppResources.MainProfileLowInStockAlertsText,
                    IsOn = _options.SendLowInStockMobile
                }
            };
            _emailPersonalizedNotificationsPreferences = new List<NotificationPreferencesViewModel>
            {
                new EmailNotificationPreferencesViewModel
                {
                    // PersonalizedSalesAlerts is nullable, and null shows as off.
                    NotificationName = AppResources.MainProfileSaleAlertsText,
                    IsOn = _options.PersonalizedSalesAlerts.GetValueOrDefault()
                },
                new EmailNotificationPreferencesViewModel
                {
                    NotificationName = AppResources.MainProfileBackInStockAlertsText,
                    IsOn = _options.SendBackInStock
                },
                new EmailNotificationPreferencesViewModel
                {
                    NotificationName = AppResources.MainProfileLowInStockAlertsText,
                    IsOn = _options.SendLowInStock
                }
            };
        }

        private void InitRetailerData()
        {
            // The mobile coupons entry ignores the options and is always off and disabled.
            // Switching tabs copies IsEnabled, so it greys out only on the mobile tab.
            _mobileRetailerNotificationsPreferences = new List<NotificationPreferencesViewModel>
            {
                new MobileNotificationPreferencesViewModel
                {
                    NotificationName = AppResources.SendMeRetailerPromotions,
                    IsOn = _options.SendPromotionsMobile
                },
                new MobileNotificationPreferencesViewModel
                {
                    NotificationName = AppResources.SendMeCouponsFromFavouriteStores,
                    IsOn = false, // there is no api
                    IsEnabled = false,
                },
                new MobileNotificationPreferencesViewModel
                {
                    NotificationName = AppResources.MainProfileAccountActivityText,
                    IsOn = _options.SendAccountInformationMobile
                }
            };
            _emailRetailerNotificationsPreferences = new List<NotificationPreferencesViewModel>
            {
               new EmailNotificationPreferencesViewModel
                {
                    NotificationName = AppResources.SendMeRetailerPromotions,
                    IsOn = _options.SendPromotions
                },
                new EmailNotificationPreferencesViewModel
                {
                    NotificationName = AppResources.SendMeCouponsFromFavouriteStores,
                    IsOn = _options.SendCoupons
                },
                new EmailNotificationPreferencesViewModel
                {
                    NotificationName = AppResources.MainProfileAccountActivityText,
                    IsOn = _options.SendAccountInformation
                }
            };
        }

        /// <summary>
        /// Builds the visible list for the channel currently open, which is mobile the first time
        /// because the flag starts true. These items are separate from the backing lists.
        /// </summary>
        private void InitPersonalizedUiData()
        {
            if (_isMobilePersonalizedOpened)
            {
                PersonalizedNotificationsPreferences = new List<NotificationPreferencesViewModel>
                {
                    new MobileNotificationPreferencesViewModel
                    {
                        NotificationName = AppResources.MainProfileSaleAlertsText,
                        IsOn = _options.PersonalizedSalesAlertsMobile,
                        ParentViewModel = this,
                    },
                    new MobileNotificationPreferencesViewModel
                    {
                        NotificationName = AppResources.MainProfileBackInStockAlertsText,
                        IsOn = _options.SendBackInStockMobile,
                        ParentViewModel = this,
                    },
                    new MobileNotificationPreferencesViewModel
                    {
                        NotificationName = AppResources.MainProfileLowInStockAlertsText,
                        IsOn = _options.SendLowInStockMobile,
                        ParentViewModel = this,
                    }
                };
            }
            else
            {
                PersonalizedNotificationsPreferences = new List<NotificationPreferencesViewModel>
                {
                    new EmailNotificationPreferencesViewModel
                    {
                        NotificationName = AppResources.MainProfileSaleAlertsText,
                        IsOn = _options.PersonalizedSalesAlerts.GetValueOrDefault(),
                        ParentViewModel = this,
                    },
                    new EmailNotificationPreferencesViewModel
                    {
                        NotificationName = AppResources.MainProfileBackInStockAlertsText,
                        IsOn = _options.SendBackInStock,
                        ParentViewModel = this,
                    },
                    new EmailNotificationPreferencesViewModel
                    {
                        NotificationName = AppResources.MainProfileLowInStockAlertsText,
                        IsOn = _options.SendLowInStock,
                        ParentViewModel = this,
                    }
                };
            }
        }

        private void InitRetailerUiData()
        {
            if (_isMobileRetailerOpened)
            {
                RetailerNotificationsPreferences = new List<NotificationPreferencesViewModel>
                {
                    new MobileNotificationPreferencesViewModel
                    {
                        NotificationName = AppResources.SendMeRetailerPromotions,
                        IsOn = _options.SendPromotionsMobile,
                        ParentViewModel = this,
                    },
                    new MobileNotificationPreferencesViewModel
                    {
                        NotificationName = AppResources.SendMeCouponsFromFavouriteStores,
                        IsOn = false, // there is no api
                        IsEnabled = false,
                        ParentViewModel = this,
                    },
                    new MobileNotificationPreferencesViewModel
                    {
                        NotificationName = AppResources.MainProfileAccountActivityText,
                        IsOn = _options.SendAccountInformationMobile,
                        ParentViewModel = this,
                    }
                };
            }
            else
            {
                RetailerNotificationsPreferences = new List<NotificationPreferencesViewModel>
                {
                    new EmailNotificationPreferencesViewModel
                    {
                        NotificationName = AppResources.SendMeRetailerPromotions,
                        IsOn = _options.SendPromotions,
                        ParentViewModel = this
                    },
                    new EmailNotificationPreferencesViewModel
                    {
                        NotificationName = AppResources.SendMeCouponsFromFavouriteStores,
                        IsOn = _options.SendCoupons,
                        ParentViewModel = this
                    },
                    new EmailNotificationPreferencesViewModel
                    {
                        NotificationName = AppResources.MainProfileAccountActivityText,
                        IsOn = _options.SendAccountInformation,
                        ParentViewModel = this
                    }
                };
            }
        }

        /// <summary>
        /// Updates the existing bound items rather than replacing the list. It assumes the
        /// three-item layout built by InitPersonalizedUiData.
        /// </summary>
        private void UpdatePersonalizedUiData()
        {
            if (_isMobilePersonalizedOpened)
            {
                PersonalizedNotificationsPreferences[0].IsOn = _options.PersonalizedSalesAlertsMobile;
                PersonalizedNotificationsPreferences[1].IsOn = _options.SendBackInStockMobile;
                PersonalizedNotificationsPreferences[2].IsOn = _options.SendLowInStockMobile;
            }
            else
            {
                PersonalizedNotificationsPreferences[0].IsOn = _options.PersonalizedSalesAlerts.GetValueOrDefault();
                PersonalizedNotificationsPreferences[1].IsOn = _options.SendBackInStock;
                PersonalizedNotificationsPreferences[2].IsOn = _options.SendLowInStock;
            }
        }

        /// <summary>
        /// The mobile branch leaves index 1 alone, so the disabled coupons entry stays off.
        /// </summary>
        private void UpdateRetailerUiData()
        {
            if (_isMobileRetailerOpened)
            {
                RetailerNotificationsPreferences[0].IsOn = _options.SendPromotionsMobile;
                RetailerNotificationsPreferences[2].IsOn = _options.SendAccountInformationMobile;
            }
            else
            {
                RetailerNotificationsPreferences[0].IsOn = _options.SendPromotions;
                RetailerNotificationsPreferences[1].IsOn = _options.SendCoupons;
                RetailerNotificationsPreferences[2].IsOn = _options.SendAccountInformation;
            }
        }

        /// <summary>
        /// Which channel each visible list shows. Both start on mobile, matching what the
        /// Init*UiData methods build first.
        /// </summary>
        private bool _isMobilePersonalizedOpened = true;
        private bool _isMobileRetailerOpened = true;

        /// <summary>
        /// Does nothing until all three personalized lists exist. Any argument whose text is not
        /// "mobile_push" selects email.
        /// </summary>
        private void OnSwitchPersonalizedNotificationsTabCommand(object arg)
        {
            if (_emailPersonalizedNotificationsPreferences != null && _mobilePersonalizedNotificationsPreferences != null && PersonalizedNotificationsPreferences != null)
            {
                if (arg.ToString() == "mobile_push")
                {
                    TrackClickEvent("mobile_push");
                    // The visible values are saved to the email list before showing mobile, so
                    // toggles made on one channel are not lost. Pressing the tab that is already
                    // open only saves the visible values into that tab's own list.
                    UpdateNotificationsPreferencesData(
                        _isMobilePersonalizedOpened ? _mobilePersonalizedNotificationsPreferences : _emailPersonalizedNotificationsPreferences,
                        _mobilePersonalizedNotificationsPreferences,
                        PersonalizedNotificationsPreferences
                    );
                    _isMobilePersonalizedOpened = true;
                }
                else
                {
                    TrackClickEvent("email_push");
                    // Mirrors the mobile branch: the values on screen are saved into the list of
                    // the channel being shown, then the email values are loaded.
                    UpdateNotificationsPreferencesData(
                        _isMobilePersonalizedOpened ? _mobilePersonalizedNotificationsPreferences : _emailPersonalizedNotificationsPreferences,
                        _emailPersonalizedNotificationsPreferences,
                        PersonalizedNotificationsPreferences
                    );
                    _isMobilePersonalizedOpened = false;
                }
            }
        }

        /// <summary>
        /// Works the same way as the personalized handler, for the retailer group and its own flag.
        /// </summary>
        private void OnSwitchRetailerNotificationsPreferencesTabsCommand(object arg)
        {
            if (_emailRetailerNotificationsPreferences != null && _mobileRetailerNotificationsPreferences != null && RetailerNotificationsPreferences != null)
            {
                if (arg.ToString() == "mobile_push")
                {
                    TrackClickEvent("mobile_push");
                    UpdateNotificationsPreferencesData(
                        _isMobileRetailerOpened ? _mobileRetailerNotificationsPreferences : _emailRetailerNotificationsPreferences,
                        _mobileRetailerNotificationsPreferences,
                        RetailerNotificationsPreferences
                    );
                    _isMobileRetailerOpened = true;
                }
                else
                {
                    TrackClickEvent("email_push");
                    UpdateNotificationsPreferencesData(
                        _isMobileRetailerOpened ? _mobileRetailerNotificationsPreferences : _emailRetailerNotificationsPreferences,
                        _emailRetailerNotificationsPreferences,
                        RetailerNotificationsPreferences
                    );
                    _isMobileRetailerOpened = false;
                }
            }
        }

        /// <summary>
        /// Loops over the visible count, so oldData and newData need at least as many items.
        /// Example: mobile is open with visible [on, off, on], and the user picks email, whose list
        /// is [off, off, on]. The mobile list becomes [on, off, on] and the visible list becomes
        /// [off, off, on].
        /// </summary>
        private void UpdateNotificationsPreferencesData(
            List<NotificationPreferencesViewModel> oldData,
            List<NotificationPreferencesViewModel> newData,
            List<NotificationPreferencesViewModel> uiData
        )
        {
            for (var i = 0; i < uiData.Count; i++)
            {
                // Saving into oldData before reading newData keeps the visible values when both
                // are the same list, as in GetUpdatedOptions or a tap on the tab already open.
                oldData[i].IsOn = uiData[i].IsOn;
                uiData[i].IsOn = newData[i].IsOn;
                uiData[i].IsEnabled = newData[i].IsEnabled;
            }
        }

        #endregion
      
    }
}
