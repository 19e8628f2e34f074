/*
 * Loads the signed-in user's profile into bindable fields and writes every edit back to the
 * profile after a short delay. The constructor starts InitAsync in the background, which sets the
 * birthday picker bounds, reads the currency feature and the profile, then fills the fields on the
 * main thread and enables the picker commands. Gender, currency, birthday and name edits all go
 * through CallUserSettingsUpdate, whose timer runs UpdateUserSettings; that method copies the
 * current field values onto a clone of the profile and submits it. When the page closes, the first
 * name is handed back through the navigation completion source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Models.Filter;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.ConfigurationFeatures;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.ViewModels.Popups.Toasts;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.MyAccount
{
    public class PersonalInfoViewModel : BasePageViewModel, INavigationResultHandler
    {
        /// <summary>
        /// Full month name, day number, two spaces, then the four-digit year, formatted with the
        /// current culture.
        /// </summary>
        private const string BIRTH_DATE_FORMAT = "MMMM d  yyyy";
        /// <summary>
        /// Delay in milliseconds between the last edit and the save it triggers.
        /// </summary>
        private const int SAVE_TRIGGER_DELAY_TIME = 500;

        private DateTime _birthDate;
        private string _userEmail;
        private string _firstName;
        private string _lastName;
        private SelectionItemModel _selectedCurrency;
        private SelectionItemModel _selectedUserGender;
        private bool _birthdaySet;
        private bool _currencySettingIsAvailable;
        private bool _isOnAppearingFinished;
        private bool _isFullNameEntryFocused;
        private ICommand _changeCurrencyCommand;
        private ICommand _changeGenderCommand;
        private ICommand _birthDateSelectedCommand;
        private ICommand _firstNameChangedCommand;
        private ICommand _lastNameChangedCommand;

        /// <summary>
        /// Rebuilt on each profile load, because the offered currencies come from the profile.
        /// </summary>
        private readonly List<SelectionItemModel> _currencyOptions = new List<SelectionItemModel>();

        /// <summary>
        /// Keys are the Gender descriptions, which is what the profile's Gender field is matched
        /// against and saved as.
        /// </summary>
        private readonly List<SelectionItemModel> _genderOptions = new List<SelectionItemModel>
        {
            new SelectionItemModel(AppResources.MainProfileGenderMaleText, Gender.Male.GetDescription()),
            new SelectionItemModel(AppResources.MainProfileGenderFemaleText, Gender.Female.GetDescription()),
            new SelectionItemModel(AppResources.MainProfileDontWantToShareText, Gender.NotDefined.GetDescription())
        };

        /// <summary>
        /// Belongs to the most recent save; starting a new save cancels it so an older save stops
        /// once its update returns.
        /// </summary>
        private CancellationTokenSource _saveTriggerCancellationTokenSource;
        private DralevikTimer _saveTriggerTimer;
        /// <summary>
        /// Supplied by navigation through SetCompletionSource and completed with the first name on
        /// back or release.
        /// </summary>
        private TaskCompletionSource<object> _navigationResultCompletionSource;

        /// <summary>
        /// These services are resolved from the container on every access, not cached.
        /// </summary>
        private IUserProfileManager UserProfileManager => DependencyService.Container.Resolve<IUserProfileManager>();
        private ICurrencyImageSourceResolver CurrencyImageSourceResolver => DependencyService.Container.Resolve<ICurrencyImageSourceResolver>();
        private FeaturesConfigurationService FeaturesConfigurationService => DependencyService.Container.Resolve<FeaturesConfigurationService>();

        public DateTime MinBirthDate { get; private set; }

        public DateTime MaxBirthDate { get; private set; }

        public DateTime DefaultBirthDate { get; private set; }

        /// <summary>
        /// Shows a prompt until a birthday exists, so the default picker date never appears as a
        /// real birthday.
        /// </summary>
        public string BirthdayText => BirthdaySet ? BirthDate.ToString(BIRTH_DATE_FORMAT, LocalizationHelper.CurentCultureInfo) : AppResources.MainProfileChooseBirthdayText;

        public string UserEmail
        {
            get => _userEmail;
            set => SetField(ref _userEmail, value);
        }

        public string FirstName
        {
            get => _firstName;
            set => SetField(ref _firstName, value);
        }

        public string LastName
        {
            get => _lastName;
            set => SetField(ref _lastName, value);
        }

        public DateTime BirthDate
        {
            get => _birthDate;
            set => SetField(ref _birthDate, value);
        }

        public SelectionItemModel SelectedUserGender
        {
            get => _selectedUserGender;
            set => SetField(ref _selectedUserGender, value);
        }

        public SelectionItemModel SelectedCurrency
        {
            get => _selectedCurrency;
            set => SetField(ref _selectedCurrency, value);
        }

        public bool BirthdaySet
        {
            get => _birthdaySet;
            set => SetField(ref _birthdaySet, value);
        }

        public bool IsOnAppearingFinished
        {
            get => _isOnAppearingFinished;
            set => SetField(ref _isOnAppearingFinished, value);
        }

        public bool IsFullNameEntryFocused
        {
            get => _isFullNameEntryFocused;
            set => SetField(ref _isFullNameEntryFocused, value);
        }

        public bool CurrencySettingIsAvailable
        {
            get => _currencySettingIsAvailable;
            set => SetField(ref _currencySettingIsAvailable, value);
        }

        /// <summary>
        /// Each command is created once; the picker commands can run only after InitAsync has
        /// finished.
        /// </summary>
        public ICommand ChangeGenderCommand => _changeGenderCommand ??= new AsyncCommand(OnChangeGenderCommand, (() => IsOnAppearingFinished));

        public ICommand ChangeCurrencyCommand => _changeCurrencyCommand ??= new AsyncCommand(OnChangeCurrencyCommand, (() => IsOnAppearingFinished));

        public ICommand BirthDateSelectedCommand => _birthDateSelectedCommand ??= new Command<DateChangedEventArgs>(OnBirthDateSelectedCommand, e => IsOnAppearingFinished);

        /// <summary>
        /// The name commands are not gated; each tracks its event and schedules a save.
        /// </summary>
        public ICommand FirstNameChangedCommand => _firstNameChangedCommand ??= new Command(() => { OnUserInfoChangedCommand("first_name"); });

        public ICommand LastNameChangedCommand => _lastNameChangedCommand ??= new Command(() => { OnUserInfoChangedCommand("last_name"); });

        public PersonalInfoViewModel()
        {
            CanGoBack = true;
            PageName = "personal_info";
            Title = AppResources.PersonalInfo;
            // Runs in the background without being awaited, which is why commands check
            // IsOnAppearingFinished.
            Task.Run(InitAsync);
        }

        public void SetCompletionSource(TaskCompletionSource<object> completionSource)
        {
            _navigationResultCompletionSource = completionSource;
        }

        /// <summary>
        /// TrySetResult ignores a second completion, so calling this after going back has no
        /// effect.
        /// </summary>
        public void Release()
        {
            _navigationResultCompletionSource?.TrySetResult(FirstName);
        }

        private async Task InitAsync()
        {
            SettingUpCalendar();

            // A missing currency feature model hides the currency setting.
            var featureModel = await FeaturesConfigurationService.GetFeatureAsync<CurrencyFeatureModel>();
            var profileInfo = await UserProfileManager.GetUserProfileAsync();

            // Bound properties are set on the UI thread; a null profile leaves the fields empty
            // but still enables the commands.
            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                if (profileInfo != null)
                {
                    UpdatePropertiesFromModel(profileInfo);
                }
                CurrencySettingIsAvailable = featureModel != null;
                IsOnAppearingFinished = true;
            });
        }

        /// <summary>
        /// Example for a non-Thai calendar: if today is day D of month M in year Y, Max is Y-M-D,
        /// Min is 1 January of Y−100, and Default is 1 January of Y.
        /// </summary>
        private void SettingUpCalendar()
        {
            try
            {
                var curCalendar = LocalizationHelper.CurentCultureInfo.Calendar;
                // True when the current calendar's type matches none of the calendars that
                // IncludeThaiLocale returns.
                var isNotThai = App.IncludeThaiLocale().All(c => curCalendar.GetType() != c.GetType());

                // For those calendars the year is counted in the calendar itself, because the
                // DateTime constructor below reads it in that calendar.
                var maxYear = isNotThai
                    ? DateTime.Now.Year
                    : curCalendar.GetYear(DateTime.Now);

                MaxBirthDate = new DateTime(maxYear, DateTime.Now.Month, DateTime.Now.Day, LocalizationHelper.CurentCultureInfo.Calendar);

                // For those calendars the lower bound is the earliest year the calendar supports
                // instead of 100 years back.
                var minYear = isNotThai
                    ? DateTime.Now.Year - 100
                    : curCalendar.GetYear(curCalendar.MinSupportedDateTime);

                MinBirthDate = new DateTime(minYear, 1 , 1, LocalizationHelper.CurentCultureInfo.Calendar);

                var defaultYear = curCalendar.GetYear(DateTime.Now);
                DefaultBirthDate = new DateTime(defaultYear, 1, 1, LocalizationHelper.CurentCultureInfo.Calendar);
            }
            catch (Exception e)
            {
                // Any bound not yet assigned is logged with its default DateTime value, and the
                // properties keep those values.
                var data = new Dictionary<string, string>
                {
                    {"Message", "DateTimes Error"},
                    {"Error", e.Message},
                    {"Maximum", MaxBirthDate.Date.ToString(System.Globalization.CultureInfo.InvariantCulture)},
                    {"Minimum", MinBirthDate.Date.ToString(System.Globalization.CultureInfo.InvariantCulture)},
                    {"Now", DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture)},
                    {"CultureName", LocalizationHelper.CurentCultureInfo.Name}
                };
                AnalyticsService.TrackException(e, $"{nameof(SettingUpCalendar)}", data);
            }
        }

        private void UpdatePropertiesFromModel(UserProfileModel userProfileModel)
        {
            // Falls back to Name when no first name is stored; a missing last name becomes an
            // empty string.
            FirstName = userProfileModel.FirstName ?? userProfileModel.Name;
            LastName = userProfileModel.LastName ?? "";
            // Swaps one fixed domain suffix for another in the displayed address only.
            UserEmail = userProfileModel.Email.Replace("@dralevik.com", "@ralleria.com");
            // An unknown or missing gender key selects the not-defined option, so a selection
            // always exists for the gender picker.
            SelectedUserGender = _genderOptions.FirstOrDefault(model => model.Key == userProfileModel.Gender) ?? _genderOptions.First(model => model.Key == Gender.NotDefined.GetDescription());
            BirthdaySet = userProfileModel.Birthday != null;
            // The field is set directly, so the change events for BirthDate and the computed
            // BirthdayText are raised by hand below.
            _birthDate = userProfileModel.Birthday ?? DefaultBirthDate;

            OnPropertyChanged(nameof(BirthDate));
            OnPropertyChanged(nameof(BirthdayText));

            // The first entry has a null key and stands for the default currency; a profile with
            // no preferred currency, or one that is no longer offered, gets it.
            _currencyOptions.Clear();
            _currencyOptions.Add(new SelectionItemModel(AppResources.MainProfileDefaultCurrencyText, null, CurrencyImageSourceResolver.Resolve(AppResources.MainProfileDefaultCurrencyText)));
            _currencyOptions.AddRange(userProfileModel.AvailableCurrencies.Select(currencyCode =>
                new SelectionItemModel(currencyCode, currencyCode, CurrencyImageSourceResolver.Resolve(currencyCode, userProfileModel.CountryCode))));
            // Example: a preferred currency absent from AvailableCurrencies matches nothing and
            // selects the default entry.
            SelectedCurrency = _currencyOptions.FirstOrDefault(model => model.Key == userProfileModel.PreferredCurrency) ?? _currencyOptions.First();
        }

        private async Task OnChangeGenderCommand()
        {
            TrackClickEvent("gender");

            IsFullNameEntryFocused = false;

            var menu = new GroupedSelectionItemModel("Options");
            // A new list, but it holds the same option objects, so the Selected flag set here is
            // set on the shared items.
            var items = new List<SelectionItemModel>(_genderOptions);
            // First throws if nothing matches; the gender always comes from this option list once
            // the profile has loaded.
            items.First(o => o.Key.Equals(SelectedUserGender?.Key)).Selected = true;
            menu.AddRangeAndSubscribe(items);

            var viewModel = new BottomSheetPickerViewModel(AppResources.ChooseGender)
            {
                MenuItems = menu,
                PageName = "choose_gender"
            };

            // A save happens only when the sheet returns Ok with a result other than the current
            // selection.
            if (await DialogService.ShowPopup<PopupResult, BottomSheetPickerViewModel>(viewModel, true, true) == PopupResult.Ok
                && SelectedUserGender != viewModel.SelectedResult)
            {
                var eventParams = new Dictionary<string, string> { { "text", viewModel.SelectedResult.Name.ToLowerUnderscoreCase() } };
                TrackClickEvent("gender", eventParams);

                SelectedUserGender = viewModel.SelectedResult;
                CallUserSettingsUpdate();
            }
        }

        private void CallUserSettingsUpdate()
        {
            // Disposing the pending timer before creating a new one makes a burst of edits restart
            // the delay rather than queue one save per edit.
            _saveTriggerTimer?.Dispose();
            _saveTriggerTimer = new DralevikTimer(async (_) => await UpdateUserSettings(), SAVE_TRIGGER_DELAY_TIME);
        }

        /// <summary>
        /// Passing null for notificationOptions keeps the profile's existing account option
        /// attributes.
        /// </summary>
        private async Task UpdateUserSettings(bool needToShowToast = true, AccountOptionAttributes notificationOptions = null)
        {
            _saveTriggerCancellationTokenSource?.Cancel();
            _saveTriggerCancellationTokenSource = new CancellationTokenSource();
            var token = _saveTriggerCancellationTokenSource.Token;

            await Task.Run(async () =>
            {
                try
                {
                    token.ThrowIfCancellationRequested();
                    // Reads the profile without forcing a reload and edits a clone, so the stored
                    // model is untouched until the update succeeds.
                    var userProfileModel = await UserProfileManager.GetUserProfileAsync(forceReload: false);
                    if(userProfileModel != null)
                    {
                        var clonedModel = userProfileModel.Clone();
                        var lastCurrency = clonedModel.PreferredCurrency;
                        clonedModel.FirstName = FirstName;
                        clonedModel.LastName = LastName;
                        clonedModel.Gender = SelectedUserGender.Key;
                        clonedModel.PreferredCurrency = SelectedCurrency.Key;
                        clonedModel.Birthday = BirthDate;
                        clonedModel.AccountOptionAttributes = notificationOptions ?? clonedModel.AccountOptionAttributes;

                        var updated = await UserProfileManager.UpdateUserProfileAsync(clonedModel);

                        // If a newer save started while this update was running, this one stops
                        // here: no toast, no reload and no currency message.
                        token.ThrowIfCancellationRequested();
                        if (updated != null)
                        {
                            if (needToShowToast)
                            {
                                DeviceExtensions.InvokeOnMainThreadIfRequired(() => DialogService.ShowPopup<PopupResult, ChangesSavedToastViewModel>(new ChangesSavedToastViewModel()));
                            }
                        }
                        else
                        {
                            // A null update result is treated as failure, and the fields are
                            // refreshed from the stored profile so the screen matches it.
                            var updatedModel = await UserProfileManager.GetUserProfileAsync(forceReload: false);
                            // Bound properties change on the main thread, and only from a profile.
                            await DeviceExtensions.InvokeOnMainThreadAsync(() =>
                            {
                                if (updatedModel != null)
                                {
                                    UpdatePropertiesFromModel(updatedModel);
                                }
                            });
                        }

                        // Compares with the currency the profile had before this save, so
                        // listeners hear only of real currency changes.
                        if ( lastCurrency != SelectedCurrency.Key )
                        {
                            MessagingCenter.Send(this, "currency_updated");
                        }
                    }
                }
                catch (OperationCanceledException) { /* nothing special here */ }
            }, token);
        }

        private async Task OnChangeCurrencyCommand()
        {
            TrackClickEvent("currency");

            IsFullNameEntryFocused = false;

            var menu = new GroupedSelectionItemModel("Options");
            var items = new List<SelectionItemModel>(_currencyOptions);
            // Skips the null-keyed default entry, so when the default is selected toSelect is null
            // and the first item, the default, gets marked.
            var toSelect = items.FirstOrDefault(o => o.Key != null && o.Key.Equals(SelectedCurrency?.Key));
            if (toSelect != null)
            {
                toSelect.Selected = true;
            }
            else
            {
                items.First().Selected = true;
            }
            menu.AddRangeAndSubscribe(items);

            var viewModel = new BottomSheetPickerViewModel(AppResources.Currency)
            {
                MenuItems = menu,
                PageName = "currency"
            };

            // As with gender, only an Ok result that differs from the current currency updates it
            // and schedules a save.
            if (await DialogService.ShowPopup<PopupResult, BottomSheetPickerViewModel>(viewModel, true, true) == PopupResult.Ok
                && SelectedCurrency != viewModel.SelectedResult)
            {
                SelectedCurrency = viewModel.SelectedResult;
                CallUserSettingsUpdate();
            }
        }

        private void OnBirthDateSelectedCommand(DateChangedEventArgs eventArgs)
        {
            TrackClickEvent("birthdate");
            // Nothing is tracked beyond the click and no save is scheduled when the picker reports
            // the same date.
            if (eventArgs.OldDate != eventArgs.NewDate)
            {
                BirthdaySet = true;
                // Only BirthdayText is raised here; BirthDate's change event is not.
                _birthDate = eventArgs.NewDate;
                OnPropertyChanged(nameof(BirthdayText));
                CallUserSettingsUpdate();
            }
        }
        
        private void OnUserInfoChangedCommand(string eventName)
        {
            TrackClickEvent(eventName);
            CallUserSettingsUpdate();
        }

        /// <summary>
        /// The first name is returned to the caller only after the base back navigation completes.
        /// </summary>
        protected override async Task OnGoBackCommandAsync()
        {
            await base.OnGoBackCommandAsync();
            _navigationResultCompletionSource?.TrySetResult(FirstName);
        }
    }
}
