/*
 * A bottom-sheet popup that offers three tariffs: lifetime, monthly and yearly. Tapping a tariff
 * container restyles all three so that only the tapped one looks selected. The view model closes
 * the sheet through the CloseAction it receives when it becomes the binding context.
 */
using System;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Popups;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("plus_pre_launch")]
    public partial class DralevikPlusPreLaunchBottomSheet : BasePopup<PopupResult>
    {
        public DralevikPlusPreLaunchBottomSheet() : base(PopupResult.None, new BottomPopupStrategy(0.9), 10)
        {
            InitializeComponent();

            // Adds the current page's bottom padding to the spacing row, so the sheet's content
            // clears it. For example, a 20-unit row under a 34-unit padding becomes 54. The sum is
            // stored as an absolute height.
            var page = DependencyService.Container.Resolve<INavigationService>().CurrentPage;
            BottomSpacingRow.Height = BottomSpacingRow.Height.Value + page.Padding.Bottom;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // This runs on every binding context change, so each new model gets Close. A context
            // of any other type gets no CloseAction.
            if (BindingContext is BasePopupViewModel<PopupResult> model)
            {
                model.CloseAction = Close;
            }
        }

        private void OnTariffTapped(object sender, EventArgs e)
        {
            // Each updater gets whether its own container raised the tap, so only that tariff is
            // highlighted and the other two reset.
            UpdateLifetimeState(sender == LifetimeContainer);
            UpdateMonthlyState(sender == MonthlyContainer);
            UpdateYearlyState(sender == YearlyContainer);
        }

        /// <summary>
        /// Selected means a white fill, no border, a black label and accent-colored price spans.
        /// Unselected means a transparent fill, a 2-unit border and white text.
        /// </summary>
        private void UpdateLifetimeState(bool isLifeTime)
        {
            foreach (Span textSpan in LifetimePriceInfo.Spans)
            {
                textSpan.TextColor = isLifeTime ? Color.FromHex("#FE028B") : Color.White;
            }

            LifetimeContainer.BorderThickness = isLifeTime ? 0 : 2;
            LifetimeContainer.BackgroundColor = isLifeTime ? Color.White : Color.Transparent;
            LifetimeLabel.TextColor = isLifeTime ? Color.Black : Color.White;
            LifetimeAdditionalPriceInfoLabel.TextColor = isLifeTime ? Color.FromHex("#6E7499") : Color.White;
        }

        private void UpdateMonthlyState(bool isMonthly)
        {
            // Monthly has no additional price label, so only its spans, container and label
            // change.
            foreach (Span textSpan in MonthlyPriceInfo.Spans)
            {
                textSpan.TextColor = isMonthly ? Color.FromHex("#FE028B") : Color.White;
            }

            MonthlyContainer.BorderThickness = isMonthly ? 0 : 2;
            MonthlyContainer.BackgroundColor = isMonthly ? Color.White : Color.Transparent;
            MonthlyLabel.TextColor = isMonthly ? Color.Black : Color.White;
        }

        private void UpdateYearlyState(bool isYearly)
        {
            foreach (Span textSpan in YearlyPriceInfo.Spans)
            {
                textSpan.TextColor = isYearly ? Color.FromHex("#FE028B") : Color.White;
            }

            YearlyLabel.TextColor = isYearly ? Color.Black : Color.White;
            YearlyAdditionalPriceInfoLabel.TextColor = isYearly ? Color.FromHex("#6E7499") : Color.White;
            YearlyContainer.BorderThickness = isYearly ? 0 : 2;
            YearlyContainer.BackgroundColor = isYearly ? Color.White : Color.Transparent;
        }
    }
}
