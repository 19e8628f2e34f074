/*
 * Holds the email sign-up form shared by concrete sign-up screens: three validated fields, a
 * gender choice, and the terms and privacy links. The create-account command trims the login,
 * validates every field and checks privacy consent from the base class. Only after that does it
 * call the abstract SignUp, which subclasses implement. The selected gender is written to shared
 * preferences, where SignUp implementations read it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Validations;
using Dralevik.Mobile.Validations.Rules;

namespace Dralevik.Mobile.ViewModels.Authorizations
{
    [SuppressMessage("ReSharper", "ArrangeRedundantParentheses")]
    public abstract class CreateAccountViewModel : BaseAuthorizationViewModel
    {
        private ValidatableObject<string> _login;
        private ValidatableObject<string> _password;
        private ValidatableObject<string> _confirmedPassword;
        private Gender _selectedGender;

        private ICommand _openLoginPageCommand;
        private ICommand _tryToCreateAccountCommand;
        private ICommand _selectGenderCommand;
        private ICommand _showTermsOfUseCommand;
        private ICommand _showPrivacyPolicyCommand;

        protected abstract Task SignUp();

        WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();

        public ValidatableObject<string> Login
        {
            get => _login;
            set => SetField(ref _login, value);
        }

        public ValidatableObject<string> ConfirmedPassword
        {
            get => _confirmedPassword;
            set => SetField(ref _confirmedPassword, value);
        }

        public ValidatableObject<string> Password
        {
            get => _password;
            set => SetField(ref _password, value);
        }

        public Gender SelectedGender
        {
            get => _selectedGender;
            set => SetField(ref _selectedGender, value);
        }

        /// <summary>
        /// Computed from the fields' flags and WarningMessage, so it raises no change event by
        /// itself; OnTryToCreateAccountCommand raises it after each attempt.
        /// </summary>
        public bool IsSignUpFormValid => Password.IsValid && ConfirmedPassword.IsValid && Login.IsValid && string.IsNullOrEmpty(WarningMessage);

        public ICommand TryToCreateAccountCommand => _tryToCreateAccountCommand ?? (_tryToCreateAccountCommand = new AsyncCommand(OnTryToCreateAccountCommand));
        public ICommand OpenLoginPageCommand => _openLoginPageCommand ?? (_openLoginPageCommand = new AsyncCommand(OnSignInCommand));
        public ICommand SelectGenderCommand => _selectGenderCommand ?? (_selectGenderCommand = new Xamarin.Forms.Command<string>(OnSelectGender));

        public ICommand ShowTermsOfUseCommand => _showTermsOfUseCommand ?? (_showTermsOfUseCommand = new AsyncCommand(OnShowTermsOfUseCommandAsync));
        public ICommand ShowPrivacyPolicyCommand => _showPrivacyPolicyCommand ?? (_showPrivacyPolicyCommand = new AsyncCommand(OnShowPrivacyPolicyCommandAsync));

        public CreateAccountViewModel()
        {
            CanGoBack = true;
            // Password must be non-empty, 8 to 128 characters, free of invalid symbols and equal
            // to the confirmation. The match rule reads ConfirmedPassword through a lambda, so it
            // sees the value current at validation time, even though that field is created
            // afterwards.
            Password = new ValidatableObject<string>
            {
                Validations =
                {
                    new IsNotNullOrEmptyRule(),
                    new MinNumberOfCharactersRule(8,
                        AppResources.LoginShortPasswordError), new MaxNumberOfCharactersRule(128),
                    new InvalidSymbolsRule(),
                    new PasswordsMatchRule(() => ConfirmedPassword.Value)
                }
            };

            ConfirmedPassword = new ValidatableObject<string>
            {
                Validations =
                {
                    new IsNotNullOrEmptyRule(),
                    new MinNumberOfCharactersRule(8,
                        AppResources.LoginShortPasswordError), new MaxNumberOfCharactersRule(128),
                    new PasswordsMatchRule(() => Password.Value)
                }
            };

            // Login must be non-empty, at most 255 characters, pass the email rule and contain no
            // invalid symbols.
            Login = new ValidatableObject<string>
            {
                Validations =
                {
                    new IsNotNullOrEmptyRule(), new MaxNumberOfCharactersRule(255),
                    new EmailRule(), new InvalidSymbolsRule()
                }
            };
        }

        protected void ClearFields()
        {
            // The chained assignment empties Password first, then ConfirmedPassword, then Login.
            Login.Value = ConfirmedPassword.Value = Password.Value = string.Empty;
        }

        private async Task OnTryToCreateAccountCommand()
        {
            TrackClickEvent("create_account");

            IsPrivacyValid = (ShowPrivacyCheckBox && IsPrivacyBoxChecked) || !ShowPrivacyCheckBox;

            if (!string.IsNullOrEmpty(Login.Value))
            {
                Login.Value = Login.Value.Trim();
            }

            // Non-short-circuit & runs all three Validate calls, so every field gets its error
            // state even when an earlier one fails.
            var validationResult = Login.Validate() & Password.Validate() & ConfirmedPassword.Validate();

            // With valid fields but no consent, nothing is sent and only the false IsPrivacyValid
            // signals the problem. With invalid fields, the login error wins over the password
            // error, so a bad email plus a short password shows only the email message.
            if (IsPrivacyValid && validationResult)
            {
                await SignUp();
            }
            else if (!validationResult)
            {
                WarningMessage = !string.IsNullOrEmpty(Login.Error) ? Login.Error : Password.Error;
            }

            OnPropertyChanged(nameof(IsSignUpFormValid));
        }

        private async Task OnSignInCommand()
        {
            TrackClickEvent("sign_in");

            // Pops this page before pushing the login page so the two do not stack.
            await NavigationService.PopAsync();
            await NavigationService.NavigateToAsync<LoginViewModel>(new LoginViewModel());
        }

        private void OnSelectGender(string gender)
        {
            var aloomaParams = new System.Collections.Generic.Dictionary<string, string>
            {
                {"text", gender}
            };
            
            TrackClickEvent("gender", aloomaParams);

            // Enum.Parse needs the command parameter to match a Gender member name exactly, or it
            // throws.
            var selectedGender = (Gender) System.Enum.Parse(typeof(Gender), gender);

            // Tapping the gender already selected resets it to NotDefined; tapping another one
            // selects it.
            SelectedGender = SelectedGender == selectedGender ? Gender.NotDefined : selectedGender;

            SharedPreferences.NotLoggedInUserSelectedGender = SelectedGender;
        }

        private async Task OnShowTermsOfUseCommandAsync()
        {
            TrackClickEvent("terms");
            await WebBrowserLauncher.OpenTermsAndConditionsAsync();
        }

        private async Task OnShowPrivacyPolicyCommandAsync()
        {
            TrackClickEvent("policy");
            await WebBrowserLauncher.OpenPrivacyPolicyAsync();
        }
    }
}
