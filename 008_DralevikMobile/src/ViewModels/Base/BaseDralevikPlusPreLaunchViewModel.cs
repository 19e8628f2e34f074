/*
 * Drives a prelaunch signup popup. Subclasses supply the name, email and price display properties,
 * while this base loads plan prices, tracks the chosen plan and submits the wait-list join.
 * SetPlansPricesAsync, which is protected and left to subclasses to invoke, fetches plans from
 * WalletService and stores them. It then maps the current SelectedPlan to its server Id and splits
 * each period's price into whole and decimal strings. Choosing a tariff records the plan and looks
 * up its Id in that same stored list, so selection works before or after loading. Joining sends
 * the form with SelectedPlanId, then closes the popup with Ok or shows the first server error.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Popups;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Base
{
    public abstract class BaseDralevikPlusPreLaunchViewModel : BasePopupViewModel<PopupResult>
    {
        #region Properties

        public abstract bool IsPropertiesValid { get; }

        public abstract string FirstName { get; set; }

        public abstract string LastName { get; set; }

        public abstract string Email { get; set; }

        public abstract string WholeYearlyPrice { get; set; }

        public abstract string DecimalYearlyPrice { get; set; }

        public abstract string WholeMonthlyPrice { get; set; }

        public abstract string DecimalMonthlyPrice { get; set; }

        public abstract string WholeLifetimePrice { get; set; }

        public abstract string DecimalLifetimePrice { get; set; }

        public abstract string YearlyByMonthsPrice { get; set; }

        /// <summary>
        /// Each access to these service properties resolves from the container again; nothing is
        /// cached in the view model.
        /// </summary>
        protected IDialogService DialogService => DependencyService.Container.Resolve<IDialogService>();

        protected IUserProfileManager UserProfileManager => DependencyService.Container.Resolve<IUserProfileManager>();
        protected WalletService WalletService => DependencyService.Container.Resolve<WalletService>();
        /// <summary>
        /// The command is created lazily on first read and reused afterwards; its parameter is the
        /// plan period chosen in the view.
        /// </summary>
        public ICommand SelectTariffCommand => _selectTariffCommand ?? (_selectTariffCommand = new Command<PrelaunchPlan>(OnSelectTariffCommand));

        public ICommand JoinClickedCommand => _joinClickedCommand ?? (_joinClickedCommand = new Command(OnJoinClickedCommand));

        public PrelaunchPlan SelectedPlan { get; private set; }

        /// <summary>
        /// Stays 0 until a plan is selected and found in the loaded plans; if no plan matches, it
        /// keeps its previous value.
        /// </summary>
        public int SelectedPlanId { get; private set; }
        #endregion

        #region Private Fields

        private ICommand _selectTariffCommand;
        private ICommand _joinClickedCommand;

        /// <summary>
        /// Null until SetPlansPricesAsync receives data; TryToUpdateSelectedPlanId does nothing
        /// while it is null or empty.
        /// </summary>
        private List<PrelaunchPlanResponseModel> _prelaunchPlans;

        #endregion

        #region Methods

        /// <summary>
        /// Async void because Command takes a void action. When the join fails with no message
        /// (null result or no errors), nothing is shown and the popup stays open.
        /// </summary>
        private async void OnJoinClickedCommand()
        {
            TrackClickEvent("join_wait_list");

            var result = await HandleUserInput();

            if (result.Succeed)
            {
                CloseAction?.Invoke(PopupResult.Ok);
            }
            else if (!string.IsNullOrEmpty(result.ErrorMessage))
            {
                await DialogService.ShowPopup<PopupResult, AlertWithTitlePopupViewModel>(new AlertWithTitlePopupViewModel { Title = AppResources.SomethingWentWrong, Message = result.ErrorMessage, ButtonText = AppResources.Ok });
            }
        }

        private async Task<(bool Succeed, string ErrorMessage)> HandleUserInput()
        {
            // The wait overlay covers only the network call and is closed before the profile
            // refresh below.
            DialogService.ShowPleaseWaitView();
            var joinResult = await WalletService.JoinWaitList(FirstName, LastName, Email, SelectedPlanId);
            DialogService.ClosePleaseWaitView();

            if (joinResult?.IsSuccess == true)
            {
                // Reloads the user profile after a successful join, before the caller closes the
                // popup.
                await UserProfileManager.GetUserProfileAsync();
                return (true, null);
            }

            if (joinResult?.Errors?.Any() == true)
            {
                // Only the first error is surfaced, even if the server returns several.
                return (false, joinResult.Errors.First());
            }

            return (false, null);
        }

        private void OnSelectTariffCommand(PrelaunchPlan plan)
        {
            // Logs the plan's member value as the click element name before the selection changes.
            TrackClickEvent(plan.GetMemberValue());

            SelectedPlan = plan;

            TryToUpdateSelectedPlanId(SelectedPlan);
        }

        protected async Task SetPlansPricesAsync()
        {
            var models = await WalletService.GetPreLaunchPlansAsync();

            if (models?.Data != null)
            {
                _prelaunchPlans = models.Data;

                // Re-resolves the Id for a plan picked before loading finished.
                TryToUpdateSelectedPlanId(SelectedPlan);

                // A period missing from the data yields null, and its setter then leaves those
                // price properties unchanged.
                SetYearlyPrice(models.Data.FirstOrDefault(p => p.Period == PrelaunchPlan.Yearly));
                SetMonthlyPrice(models.Data.FirstOrDefault(p => p.Period == PrelaunchPlan.Monthly));
                SetLifetimePrice(models.Data.FirstOrDefault(p => p.Period == PrelaunchPlan.Lifetime));
            }
            else
            {
                // Without plan data no prices can be shown, so the popup is dismissed as Cancel.
                CloseAction?.Invoke(PopupResult.Cancel);
            }
        }

        private void TryToUpdateSelectedPlanId(PrelaunchPlan prelaunchPlan)
        {
            if (_prelaunchPlans != null && _prelaunchPlans.Any())
            {
                var plan = _prelaunchPlans.FirstOrDefault(p => p.Period == prelaunchPlan);

                if (plan != null)
                {
                    SelectedPlanId = plan.Id;
                }
            }
        }

        private void SetYearlyPrice(PrelaunchPlanResponseModel model)
        {
            if (model != null)
            {
                // Yearly prices are set only when both the monthly equivalent and the full price
                // are present; otherwise all three yearly properties keep their values.
                if (model.PriceMonthly != null)
                {
                    if (model.Price != null)
                    {
                        // For example, PriceMonthly 4.5 gives "$4.50"; Replace turns a comma
                        // decimal separator from the current culture into a dot.
                        YearlyByMonthsPrice = string.Format("${0:0.00}", model.PriceMonthly).Replace(',', '.');

                        var (wholePart, decimalPart) = GetWholeAndDecimalPartOfPrice(model.Price.Value);

                        WholeYearlyPrice = $"${wholePart}";
                        DecimalYearlyPrice = decimalPart;
                    }
                }
            }
        }

        private void SetMonthlyPrice(PrelaunchPlanResponseModel model)
        {
            if (model != null)
            {
                if (model.Price != null)
                {
                    var (wholePart, decimalPart) = GetWholeAndDecimalPartOfPrice(model.Price.Value);

                    WholeMonthlyPrice = $"${wholePart}";
                    DecimalMonthlyPrice = decimalPart;
                }
            }
        }

        private void SetLifetimePrice(PrelaunchPlanResponseModel model)
        {
            if (model != null)
            {
                if (model.Price != null)
                {
                    var (wholePart, decimalPart) = GetWholeAndDecimalPartOfPrice(model.Price.Value);

                    WholeLifetimePrice = $"${wholePart}";
                    DecimalLifetimePrice = decimalPart;
                }
            }
        }

        /// <summary>
        /// For example, 12.5 formats to "12.50" and is split at the dot into "12" and "50", while
        /// 9.999 rounds to "10.00", giving "10" and "00". The "0.00" format has no group separator,
        /// so a comma can only be the culture's decimal mark, and replacing it lets the split find
        /// the dot.
        /// </summary>
        private (string wholePart, string decimalPart) GetWholeAndDecimalPartOfPrice(double price)
        {
            var priceString = string.Format("{0:0.00}", price).Replace(',', '.');
            var wholePart = priceString.Substring(0, priceString.IndexOf(".", System.StringComparison.OrdinalIgnoreCase));
            var decimalPart = priceString.Substring(priceString.IndexOf(".", System.StringComparison.OrdinalIgnoreCase) + 1);

            return (wholePart, decimalPart);
        }

        #endregion
    }
}
