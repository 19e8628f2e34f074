/*
 * Code-behind for a personal-info screen: once a view model is bound, it sets the birthday
 * picker's starting date and allowed range from it, and reports any failure to analytics with both
 * limits, the current time and culture name. A DateChanged handler writes the picked date back
 * onto the picker.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.MyAccount;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ScreenName("personal_info")]
    public partial class PersonalInfoPage : BaseContentPage
    {
        /// <summary>
        /// Null when BindingContext is absent or of another type, hence the check before use.
        /// </summary>
        PersonalInfoViewModel ViewModel => BindingContext as PersonalInfoViewModel;

        public PersonalInfoPage() : base(RuntimeContext.Application, SaveAreaType.AllSides)
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (ViewModel != null)
            {
                // An exception from any of these three setters is caught and reported, so the page
                // still binds.
                try
                {
                    BirthdayDatePicker.Date = ViewModel.DefaultBirthDate;
                    BirthdayDatePicker.MaximumDate = ViewModel.MaxBirthDate;
                    BirthdayDatePicker.MinimumDate = ViewModel.MinBirthDate;
                }
                catch (Exception e)
                {
                    // Invariant culture keeps logged dates comparable whatever the device locale,
                    // whose name is logged too.
                    var parameters = new Dictionary<string, string>
                    {
                        {"Message", "DateTimes Error"},
                        {"(behind)Error",  e.Message },
                        {"Maximum",  $"{ViewModel.MaxBirthDate.Date.ToString(CultureInfo.InvariantCulture)}" },
                        {"Minimum",  $"{ViewModel.MinBirthDate.Date.ToString(CultureInfo.InvariantCulture)}" },
                        {"Now",  $"{DateTime.Now.ToString(CultureInfo.InvariantCulture)}" },
                        {"CultureName",  $"{LocalizationHelper.CurentCultureInfo.Name}" },
                    };

                    AnalyticsService.TrackException(e, nameof(OnBindingContextChanged), parameters);
                }
            }
        }

        void DateChanged(object sender, DateChangedEventArgs dateChangedEventArgs)
        {
            BirthdayDatePicker.Date = dateChangedEventArgs.NewDate;
        }
    }
}
