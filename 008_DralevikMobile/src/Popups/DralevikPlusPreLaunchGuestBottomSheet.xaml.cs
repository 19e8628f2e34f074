/*
 * A bottom-sheet popup offers three tariffs (lifetime, monthly, yearly) and highlights whichever
 * one the user taps. The constructor passes PopupResult.None and a bottom placement strategy to
 * the base popup. When a matching view model is bound, it receives this popup's Close method so it
 * can dismiss the sheet. Each tap restyles all three tariff blocks at once.
 */
using System;

using Xamarin.Forms;

using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.ViewModels.Popups;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("plus_pre_launch_guest")]
    public partial class DralevikPlusPreLaunchGuestBottomSheet : BasePopup<PopupResult>
    {
        public DralevikPlusPreLaunchGuestBottomSheet()
            : base(PopupResult.None, new BottomPopupStrategy(0.9), 10)
        {
            InitializeComponent();

            // The current page is read only once, at construction, so it must already be set when
            // the sheet is created.
            Page currentPage = Services.DependencyService.Container.Resolve<INavigationService>().CurrentPage;
            // Extends the spacer row by the page's bottom padding, e.g. a 10-unit row on a page
            // with 20 bottom padding becomes 30.
            BottomSpacingRow.Height = BottomSpacingRow.Height.Value + currentPage.Padding.Bottom;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Only a BasePopupViewModel<PopupResult> gets the close hook; any other binding
            // context leaves CloseAction unset.
            if (BindingContext is BasePopupViewModel<PopupResult> viewModel)
            {
                viewModel.CloseAction = Close;
            }
        }

        private void OnTariffTapped(object sender, EventArgs e)
        {
            // The sender is compared by reference, so one tariff is selected and the other two are
            // cleared; a sender that is none of the containers clears all three.
            UpdateLifetimeState(sender == LifetimeContainer);
            UpdateMonthlyState(sender == MonthlyContainer);
            UpdateYearlyState(sender == YearlyContainer);
        }

        /// <summary>
        /// Selected style has a white background, no border and pink price spans; unselected has a
        /// transparent background, a 2-unit border and white text.
        /// </summary>
        private void UpdateLifetimeState(bool isLifeTime)
        {
            foreach (Span span in LifetimePriceInfo.Spans)
            {
                span.TextColor = isLifeTime ? Color.FromHex("#FE028B") : Color.White;
            }

            LifetimeContainer.BorderThickness = isLifeTime ? 0 : 2;
            ((VisualElement)LifetimeContainer).BackgroundColor = isLifeTime ? Color.White : Color.Transparent;
            LifetimeLabel.TextColor = isLifeTime ? Color.Black : Color.White;
            LifetimeAdditionalPriceInfoLabel.TextColor = isLifeTime ? Color.FromHex("#6E7499") : Color.White;
        }

        /// <summary>
        /// Monthly has no additional price label, so only its price spans, border, background and
        /// title change.
        /// </summary>
        private void UpdateMonthlyState(bool isMonthly)
        {
            foreach (Span span in MonthlyPriceInfo.Spans)
            {
                span.TextColor = isMonthly ? Color.FromHex("#FE028B") : Color.White;
            }

            MonthlyContainer.BorderThickness = isMonthly ? 0 : 2;
            ((VisualElement)MonthlyContainer).BackgroundColor = isMonthly ? Color.White : Color.Transparent;
            MonthlyLabel.TextColor = isMonthly ? Color.Black : Color.White;
        }

        private void UpdateYearlyState(bool isYearly)
        {
            foreach (Span span in YearlyPriceInfo.Spans)
            {
                span.TextColor = isYearly ? Color.FromHex("#FE028B") : Color.White;
            }

            YearlyLabel.TextColor = isYearly ? Color.Black : Color.White;
            YearlyAdditionalPriceInfoLabel.TextColor = isYearly ? Color.FromHex("#6E7499") : Color.White;

            YearlyContainer.BorderThickness = isYearly ? 0 : 2;
            ((VisualElement)YearlyContainer).BackgroundColor = isYearly ? Color.White : Color.Transparent;
        }
    }
}
