/*
 * Loads the bottom sheet's XAML layout at runtime, then binds each named element to its matching
 * field. This gives code access to the yearly, monthly and lifetime option containers, their
 * labels and their price texts.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
    public partial class DralevikPlusPreLaunchBottomSheet : BasePopup<PopupResult>
    {
        private void __InitComponentRuntime()
        {
            // The layout must be loaded first. FindByName only sees names registered by this load.
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(DralevikPlusPreLaunchBottomSheet));
            BottomSpacingRow = this.FindByName<Xamarin.Forms.RowDefinition>("BottomSpacingRow");
            YearlyContainer = this.FindByName<Dralevik.Mobile.Controls.PancakeView>("YearlyContainer");
            YearlyLabel = this.FindByName<Xamarin.Forms.Label>("YearlyLabel");
            // The price info entries are FormattedString objects, not views, so their text lives
            // in their spans.
            YearlyPriceInfo = this.FindByName<Xamarin.Forms.FormattedString>("YearlyPriceInfo");
            YearlyAdditionalPriceInfoLabel = this.FindByName<Xamarin.Forms.Label>("YearlyAdditionalPriceInfoLabel");
            MonthlyContainer = this.FindByName<Dralevik.Mobile.Controls.PancakeView>("MonthlyContainer");
            MonthlyLabel = this.FindByName<Xamarin.Forms.Label>("MonthlyLabel");
            MonthlyPriceInfo = this.FindByName<Xamarin.Forms.FormattedString>("MonthlyPriceInfo");
            // Only the yearly and lifetime options get an additional price info label; the monthly
            // option has none.
            LifetimeContainer = this.FindByName<Dralevik.Mobile.Controls.PancakeView>("LifetimeContainer");
            LifetimeLabel = this.FindByName<Xamarin.Forms.Label>("LifetimeLabel");
            LifetimePriceInfo = this.FindByName<Xamarin.Forms.FormattedString>("LifetimePriceInfo");
            LifetimeAdditionalPriceInfoLabel = this.FindByName<Xamarin.Forms.Label>("LifetimeAdditionalPriceInfoLabel");
        }
    }
}
