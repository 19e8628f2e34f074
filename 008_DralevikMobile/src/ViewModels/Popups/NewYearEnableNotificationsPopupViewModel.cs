/*
 * Drives a popup that offers to turn on notifications. The constructor picks texts from the two
 * flags, and ClosePopup turns the first OK into an enabling step instead of a close. That step
 * switches the texts to a success message and, depending on the flags, turns on the alert options
 * on a copy of the user profile and saves it, or registers the device for push. It then records
 * the close time in shared preferences. Managers are resolved from the container on each access.
 */
using System;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;

namespace Dralevik.Mobile.ViewModels.Popups
{
	public class NewYearEnableNotificationsPopupViewModel : BasePopupViewModel<PopupResult>
	{
		private string _title;
		private string _message;
		private string _buttonText;
		private bool _needToTurnOnInternalNotifications;
		private bool _needToTurnOnPushNotifications;
		private bool _allowed;

		private IUserProfileManager UserProfileManager => DependencyService.Container.Resolve<IUserProfileManager>();
		private ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();
		private IDevicePushNotificationManager DevicePushNotificationManager => DependencyService.Container.Resolve<IDevicePushNotificationManager>();

		public string Title
		{
			get => _title;
			set => SetField(ref _title, value);
		}

		public string Message
		{
			get => _message;
			set => SetField(ref _message, value);
		}

		public string ButtonText
		{
			get => _buttonText;
			set => SetField(ref _buttonText, value);
		}

		public bool Allowed
		{
			get => _allowed;
			set => SetField(ref _allowed, value);
		}

		public NewYearEnableNotificationsPopupViewModel(bool needToTurnOnPushNotifications, bool needToTurnOnInternalNotifications)
		{
			_needToTurnOnInternalNotifications = needToTurnOnInternalNotifications;
			_needToTurnOnPushNotifications = needToTurnOnPushNotifications;
			Title = AppResources.NewYearPopupTitle;
			Message = AppResources.NewYearPopupDescription;
			CloseWhenOverlayIsClicked = true;
			// The button label depends only on the push flag, whatever the internal flag is.
			ButtonText = needToTurnOnPushNotifications ? AppResources.AllowNotifications : AppResources.TurnOnNotifications;
		}

		public void UpdatePageName()
		{
			// The same push flag picks the page name, but PageName is only set when this method is
			// called.
			PageName = _needToTurnOnPushNotifications ? "Holiday_Mobile_alerts_external" : "Holiday_Mobile_alerts_Internal";
		}

		protected override async void ClosePopup(PopupResult popupResult)
		{
			// Example: a first OK with Allowed false enters this branch and leaves the popup open
			// on the success text. A second OK, or any other result, goes to the else branch and
			// closes it.
			if (popupResult == PopupResult.Ok && !Allowed)
			{
				Allowed = true;
				Title = AppResources.NewYearPopupSuccessTitle;
				Message = AppResources.NewYearPopupSuccessDescription;

				try
				{
					if (_needToTurnOnInternalNotifications)
					{
						// The edits go to a clone, which is then passed to UpdateUserProfileAsync.
						var userProfile = (await UserProfileManager.GetUserProfileAsync(false, false)).Clone();

						userProfile.AccountOptionAttributes.PersonalizedSalesAlertsMobile = true;
						userProfile.AccountOptionAttributes.SendBackInStockMobile = true;
						userProfile.AccountOptionAttributes.SendLowInStockMobile = true;
						userProfile.AccountOptionAttributes.PersonalizedSalesAlerts = true;
						userProfile.AccountOptionAttributes.SendBackInStock = true;
						userProfile.AccountOptionAttributes.SendLowInStock = true;
						userProfile.PushNotificationsEnabled = true;

						await UserProfileManager.UpdateUserProfileAsync(userProfile);
					}

					if (_needToTurnOnPushNotifications)
					{
						bool result = await DevicePushNotificationManager.RegisterDeviceForPushAsync();

						// If push registration returns false, the application settings are opened
						// so notifications can be enabled there.
						if (!result)
						{
							var applicationLauncher = DependencyService.Container.Resolve<IApplicationLauncher>();
							await applicationLauncher.OpenApplicationSettingsAsync();
						}
					}

					SharedPreferences.LastNewYearPopupClosedDate = DateTime.UtcNow;
				}
				catch (Exception ex)
				{
					// A failure is tracked and swallowed. If it happens before the close date is
					// written, the date stays unwritten and the popup stays open.
					AnalyticsService.TrackException(ex);
				}
			}
			else
			{
				// Once Allowed is true the caller gets Ok, even for a dismissal.
				base.ClosePopup(Allowed ? PopupResult.Ok : popupResult);
				SharedPreferences.LastNewYearPopupClosedDate = DateTime.UtcNow;
			}
		}
	}
}
