/*
 * Start-page strategy whose Init makes a newly created MainAuthorizationViewModel the navigation
 * service's initial page.
 */
using Dralevik.Mobile.ViewModels;
using Dralevik.Mobile.ViewModels.Authorizations;
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.Helpers.StartPageStrategies
{
   public class MainAuthorizationPageStrategy : StartPageStrategy
    {
        public override void Init()
        {
            NavigationService.Init<MainAuthorizationViewModel>(new MainAuthorizationViewModel());
        }
    }
}
