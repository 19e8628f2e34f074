/*
 * View model for the pre-launch sheet shown to a user who already has a profile. The plan prices
 * start as "--" placeholders and stay that way until the base class's SetPlansPricesAsync fills
 * them. The name and email come from the stored user profile rather than from typing.
 * IsPropertiesValid is always true, so no field validation gates this sheet.
 */
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class DralevikPlusPreLaunchBottomSheetViewModel : BaseDralevikPlusPreLaunchViewModel
    {
        #region Public properties

        public override bool IsPropertiesValid => true;

        /// <summary>
        /// FirstName, LastName and Email are plain auto-properties that raise no change
        /// notification. Of the name values, only Name notifies the view, and it is set last in
        /// SetUserName.
        /// </summary>
        public override string FirstName { get; set; }

        public override string LastName { get; set; }

        public override string Email { get; set; }

        /// <summary>
        /// Backing field for the display name that the view binds to. It holds only the first name,
        /// or a part of the email when the profile has no name.
        /// </summary>
        private string _name;

        public string Name
        {
            get => _name;
            set => SetField(ref _name, value);
        }

        private string _wholeYearlyPrice = "--";

        public override string WholeYearlyPrice
        {
            get => _wholeYearlyPrice;
            set => SetField(ref _wholeYearlyPrice, value);
        }

        private string _decimalYearlyPrice = "--";

        public override string DecimalYearlyPrice
        {
            get => _decimalYearlyPrice;
            set => SetField(ref _decimalYearlyPrice, value);
        }

        private string _wholeMonthlyPrice = "--";

        public override string WholeMonthlyPrice
        {
            get => _wholeMonthlyPrice;
            set => SetField(ref _wholeMonthlyPrice, value);
        }

        private string _decimalMonthlyPrice = "--";

        public override string DecimalMonthlyPrice
        {
            get => _decimalMonthlyPrice;
            set => SetField(ref _decimalMonthlyPrice, value);
        }

        private string _wholeLifetimePrice = "--";

        public override string WholeLifetimePrice
        {
            get => _wholeLifetimePrice;
            set => SetField(ref _wholeLifetimePrice, value);
        }

        private string _decimalLifetimePrice = "--";

        public override string DecimalLifetimePrice
        {
            get => _decimalLifetimePrice;
            set => SetField(ref _decimalLifetimePrice, value);
        }

        private string _yearlyByMonthsPrice = "--";

        public override string YearlyByMonthsPrice
        {
            get => _yearlyByMonthsPrice;
            set => SetField(ref _yearlyByMonthsPrice, value);
        }

        #endregion

        public override async void OnAppearing()
        {
            // Email is assigned before SetUserName runs because the fallback branch in SetUserName
            // reads Email when the profile name is empty.
            var user = await UserProfileManager.GetUserProfileAsync(false, false);
            Email = user.Email;
            await SetPlansPricesAsync();
            SetUserName(user.Name);
        }

        public override void OnDisappearing()
        {
        }

        /// <summary>
        /// Splits at the first space only. For example, "Ana Maria Lopez" gives FirstName "Ana" and
        /// LastName "Maria Lopez". A name without a space becomes FirstName and leaves LastName as
        /// it was. A null or empty name uses the text of Email before its first '@' as Name.
        /// </summary>
        private void SetUserName(string fullName)
        {
            if (!string.IsNullOrEmpty(fullName))
            {
                if (fullName.Contains(" "))
                {
                    var index = fullName.IndexOf(" ", System.StringComparison.OrdinalIgnoreCase);

                    FirstName = fullName.Substring(0, index);
                    LastName = fullName.Substring(index + 1);
                }
                else
                {
                    FirstName = fullName;
                }
                // Only the first name is shown, even when a last name was split off.
                Name = FirstName;
            }
            else
            {
                Name = Email.Substring(0, Email.IndexOf('@'));
            }
        }
    }
}
