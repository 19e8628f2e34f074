/*
 * View model for the guest version of the pre-launch sheet, where the user types first name, last
 * name and email. Each setter copies the new value into its own ValidatableObject, re-runs that
 * object's rules and raises a change for IsPropertiesValid. This lets bound controls update as the
 * user types. The constructor builds the three validators and validates each once, so IsValid
 * reflects the initial empty values before any input. On appearing it only loads plan prices and
 * pre-fills no fields.
 */
using Dralevik.Mobile.Validations;
using Dralevik.Mobile.Validations.Rules;
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class DralevikPlusPreLaunchGuestBottomSheetViewModel : BaseDralevikPlusPreLaunchViewModel
    {
        #region Public properties
        /// <summary>
        /// One validator per input field. The fields are readonly and set in the constructor; the
        /// setters and IsPropertiesValid read them.
        /// </summary>
        private readonly ValidatableObject<string> _emailValidateObject;
        private readonly ValidatableObject<string> _firstNameValidateObject;
        private readonly ValidatableObject<string> _lastNameValidateObject;
        private string _wholeYearlyPrice = "--";

        private string _email;
        public override string Email
        {
            get => _email;
            set
            {
                // The validation and the notification only run when SetField reports a change, so
                // assigning the same value again does nothing.
                if (SetField(ref _email, value))
                {
                    _emailValidateObject.Value = _email;
                    _emailValidateObject.Validate();
                    // IsPropertiesValid is computed and raises no notification itself, so every
                    // field setter must raise it after validating.
                    OnPropertyChanged(nameof(IsPropertiesValid));
                }
            }
        }

        private string _firstName;
        public override string FirstName
        {
            get => _firstName;
            set
            {
                if (SetField(ref _firstName, value))
                {
                    _firstNameValidateObject.Value = _firstName;
                    _firstNameValidateObject.Validate();
                    OnPropertyChanged(nameof(IsPropertiesValid));
                }
            }
        }


        private string _lastName;

        public override string LastName
        {
            get => _lastName;
            set
            {
                if (SetField(ref _lastName, value))
                {
                    _lastNameValidateObject.Value = _lastName;
                    _lastNameValidateObject.Validate();
                    OnPropertyChanged(nameof(IsPropertiesValid));
                }
            }
        }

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

        /// <summary>
        /// True only when all three validators passed their most recent Validate call. It does not
        /// validate anything itself.
        /// </summary>
        public override bool IsPropertiesValid =>
            _firstNameValidateObject.IsValid && _lastNameValidateObject.IsValid && _emailValidateObject.IsValid;

        #endregion

        public DralevikPlusPreLaunchGuestBottomSheetViewModel()
        {
            // Email must be non-empty, at most 255 characters, pass the email rule and pass the
            // invalid-symbols rule.
            _emailValidateObject = new ValidatableObject<string>
            {
                Validations =
                {
                    new IsNotNullOrEmptyRule(),
                    new MaxNumberOfCharactersRule(255),
                    new EmailRule(),
                    new InvalidSymbolsRule()
                }
            };

            // Validating at construction sets IsValid for the still-null value, so
            // IsPropertiesValid is meaningful before the user types anything.
            _emailValidateObject.Validate();

            // The name fields share the same two rules: non-empty and at most 255 characters.
            _firstNameValidateObject = new ValidatableObject<string>
            {
                Validations =
                {
                    new IsNotNullOrEmptyRule(),
                    new MaxNumberOfCharactersRule(255)
                }
            };

            _firstNameValidateObject.Validate();

            _lastNameValidateObject = new ValidatableObject<string>
            {
                Validations =
                {
                    new IsNotNullOrEmptyRule(),
                    new MaxNumberOfCharactersRule(255)
                }
            };

            _lastNameValidateObject.Validate();
        }

        /// <summary>
        /// Unlike the profile-based sheet, nothing is pre-filled here. Only the prices are loaded.
        /// </summary>
        public override async void OnAppearing()
        {
            await SetPlansPricesAsync();
        }

        public override void OnDisappearing()
        {
        }
    }
}
