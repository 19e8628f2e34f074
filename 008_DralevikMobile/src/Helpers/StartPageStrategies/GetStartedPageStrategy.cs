/*
 * Start-page strategy whose Init makes a new GetStartedViewModel the navigation service's first
 * page.
 */
using Dralevik.Mobile.ViewModels;
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.Helpers.StartPageStrategies
{
    public class GetStartedPageStrategy : StartPageStrategy
    {
        public override void Init()
        {
            NavigationService.Init<GetStartedViewModel>(new GetStartedViewModel());
        }
    }
}
