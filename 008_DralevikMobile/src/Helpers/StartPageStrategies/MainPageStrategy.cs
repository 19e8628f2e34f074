/*
 * Start-page strategy that initialises navigation with a new MainViewModel as the first page.
 */
using Dralevik.Mobile.ViewModels;
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.Helpers.StartPageStrategies
{
   public class MainPageStrategy : StartPageStrategy
    {
        public override void Init()
        {
            NavigationService.Init<MainViewModel>(new MainViewModel());
        }
    }
}
