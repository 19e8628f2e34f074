/*
 * Keeps the period arrow in step with the period picker. A tap on the period turns the arrow to
 * 180 degrees, and the view model's PopupClosedAction turns it back to 0.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.ViewModels;

namespace Dralevik.Mobile.Pages
{
    [ScreenName("transactions")]
    public partial class TransactionsPage
    {
        private TransactionsViewModel ViewModel => BindingContext as TransactionsViewModel;

        public TransactionsPage() : base(RuntimeContext.Application, SaveAreaType.AllSides)
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The assignment replaces any action the view model held before, so closing the popup
            // resets only this page's arrow.
            if (ViewModel != null)
            {
                // The period arrow points up while the period picker is open.
                ViewModel.PopupClosedAction = () => PeriodArrow.Rotation = 0;
            }
        }

        private void OnPeriodTapped(object sender, System.EventArgs e)
        {
            PeriodArrow.Rotation = 180;
        }
    }
}
