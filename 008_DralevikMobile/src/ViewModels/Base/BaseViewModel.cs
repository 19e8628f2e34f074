/*
 * Base view model that gives subclasses container-resolved services, a change-notifying
 * IsRefreshing flag and two shared retailer actions. Opening a retailer logs a click with the
 * retailer's position data before redirecting. A cashback click logs an event named after the
 * cashback type, then shows either the how-it-works page or the prelaunch popup.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Items.Retailers;

namespace Dralevik.Mobile.ViewModels.Base
{
    public abstract class BaseViewModel : ExtendedBindableObject
    {
        #region Base Members

        /// <summary>
        /// These services are resolved from the container on every access rather than stored.
        /// </summary>
        protected INavigationService NavigationService => DependencyService.Container.Resolve<INavigationService>();

        protected IDialogService DialogService => DependencyService.Container.Resolve<IDialogService>();

        protected ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();

        protected RetailerRedirectService RetailerRedirectService => DependencyService.Container.Resolve<RetailerRedirectService>();

        #endregion

        #region Properties

        private bool _isRefreshing;
        public virtual bool IsRefreshing
        {
            get => _isRefreshing;

            // SetField raises PropertyChanged only when the value actually changes.
            set => SetField(ref _isRefreshing, value);
        }

        #endregion

        #region Methods

        protected virtual async Task OnOpenRetailerCommand(RetailerCommandParameter commandParameter)
        {
            // Tracking runs first, so the click is logged before any redirect away from the page.
            TrackRetailerInGroupClickEvent(commandParameter.Model.RegionalId, commandParameter.Priority, commandParameter.AbsolutePosition, commandParameter.RelativePosition, commandParameter.RetailerGroup.GetDescription());
            await RetailerRedirectService.OpenRetailer(commandParameter.Model);
        }

        protected async Task OnCashbackClickedCommand(CashbackRetailerCommandParameter commandParameter) 
        {
            var eventName = commandParameter.CashbackType.ToEventName();
            var screenName = commandParameter.RetailerGroup.GetDescription();

            var args = new Dictionary<string, string> {{ "retailer_id", commandParameter.Model.RegionalId.ToString() }};
            TrackClickEvent(eventName, screenName, args);

            // Any other cashback type is only tracked, with no navigation.
            switch (commandParameter.CashbackType)
            {
                case CashbackType.Default:
                    await NavigationService.NavigateToAsync<HowItWorksViewModel>(new HowItWorksViewModel(), true);
                    break;
                case CashbackType.Plus:
                    await DralevikPreLaunchService.ShowPopup();
                    break;
            }
        }

        #endregion
    }
}
