/*
 * Runs a password reset form with two cross-validated password fields. The command validates both
 * fields and sends the reset with the stored token. On success it logs in with tokens kept in
 * shared preferences, refreshes the main view model's user data, navigates to the main page and
 * clears the back stack. Errors appear in WarningMessage. Because IsFormValid is computed,
 * property change is raised for it by hand after each step that can change it.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Validations;
using Dralevik.Mobile.Validations.Rules;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.ViewModels;

public class ResetPasswordViewModel : BasePageViewModel
{
    private string _warningMessage;
    private ICommand _resetPasswordCommand;
    private ValidatableObject<string> _password;
    private ValidatableObject<string> _confirmedPassword;
    private string _resetPasswordToken;
    
    /// <summary>
    /// Services are resolved from the container on every access, not cached.
    /// </summary>
    protected IAuthorizationService AuthorizationService => DependencyService.Container.Resolve<IAuthorizationService>();
    protected ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();
    
    public ValidatableObject<string> Password
    {
        get => _password;
        set => SetField(ref _password, value);
    }

    public ValidatableObject<string> ConfirmedPassword
    {
        get => _confirmedPassword;
        set => SetField(ref _confirmedPassword, value);
    }

    public string WarningMessage
    {
        get => _warningMessage;
        set => SetField(ref _warningMessage, value);
    }
    
    /// <summary>
    /// Computed from both fields and the warning, so it raises no change notice of its own.
    /// </summary>
    public bool IsFormValid => Password.IsValid && ConfirmedPassword.IsValid && string.IsNullOrEmpty(WarningMessage);

    /// <summary>
    /// Created on first read and reused afterwards.
    /// </summary>
    public ICommand ResetPasswordCommand => _resetPasswordCommand ??= new AsyncCommand(OnResetPasswordCommandAsync);

    public ResetPasswordViewModel(string token)
    {
        _resetPasswordToken = token;
        Title = AppResources.ResetPassword;
        CanGoBack = true;

        // Each match rule reads the other field through a lambda, so the value is read at
        // validation time. This also lets Password be built while ConfirmedPassword is still null.
        // Only Password checks for invalid symbols.
        Password = new ValidatableObject<string>
        {
            Validations =
            {
                new IsNotNullOrEmptyRule(),
                new MinNumberOfCharactersRule(8, AppResources.LoginShortPasswordError),
                new MaxNumberOfCharactersRule(128),
                new InvalidSymbolsRule(),
                new PasswordsMatchRule(() => ConfirmedPassword.Value)
            }
        };

        ConfirmedPassword = new ValidatableObject<string>
        {
            Validations =
            {
                new IsNotNullOrEmptyRule(),
                new MinNumberOfCharactersRule(8, AppResources.LoginShortPasswordError),
                new MaxNumberOfCharactersRule(128),
                new PasswordsMatchRule(() => Password.Value)
            }
        };
    }

    private async Task OnResetPasswordCommandAsync()
    {
        TrackClickEvent("reset_password");
        // The && short-circuits: when Password fails, ConfirmedPassword is not validated, so its
        // Error may still hold an earlier result.
        bool fieldsIsValid = Password.Validate() && ConfirmedPassword.Validate();
        if (fieldsIsValid)
        {
            ClearWarningMessage();
            DialogService.ShowPleaseWaitView();
            var resultReset = await AuthorizationService.ResetPasswordAsync(Password.Value, ConfirmedPassword.Value, _resetPasswordToken);
            DataResponseWrapper<UserInfoModel> userResult = null;
            // Item1 is the success flag and Item2 the message. A missing message falls back to a
            // generic one.
            if (resultReset.Item1)
            {
                // If this login does not succeed, no warning is set and the page stays as it is.
                userResult = await AuthorizationService.LoginTokenAsync(SharedPreferences.AuthToken, SharedPreferences.UidToken);
            }
            else
            {
                WarningMessage = resultReset.Item2 ?? AppResources.SomethingWentWrong;
            }
            // The wait view is closed on both paths before any navigation.
            DialogService.ClosePleaseWaitView();
            
            if (userResult?.Success == true)
            {
                await DependencyService.Container.Resolve<MainViewModel>().InvalidateCurrentUserPropertiesAsync(false);
                await NavigationService.NavigateToAsync(new MainViewModel(), true);
                ClearFields();
                // Runs after navigation, so the main page is current and the pages before it,
                // including this one, are removed.
                NavigationService.ClearNavigationStackBeforeCurrentPage();
            }
        }
        else
        {
            // Password's error takes precedence. ConfirmedPassword's error shows only when
            // Password has none.
            WarningMessage = !string.IsNullOrEmpty(Password.Error) ? Password.Error : ConfirmedPassword.Error;
        }

        OnPropertyChanged(nameof(IsFormValid));
    }
    
    private void ClearWarningMessage()
    {
        WarningMessage = string.Empty;
        OnPropertyChanged(nameof(IsFormValid));
    }
    
    private void ClearFields()
    {
        ConfirmedPassword.Value = Password.Value = string.Empty;
    }

    /// <summary>
    /// Later reset calls use the new token without rebuilding the form or clearing entered values.
    /// </summary>
    internal void UpdateToken(string token)
    {
        _resetPasswordToken = token;
    }
}
