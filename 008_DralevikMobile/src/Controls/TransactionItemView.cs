/*
 * Replaces its own content with a view chosen by transaction type whenever the binding context
 * becomes a TransactionViewModel. The chosen view inherits that context through Xamarin.Forms
 * binding-context propagation.
 */
namespace Dralevik.Mobile.Controls
{
    using Xamarin.Forms;

    using ViewModels.Items;
    using Enums;
    using Views;

    public class TransactionItemView : ContentView
    {
        #region Overridden methods

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Any other context, including null, leaves the current content untouched.
            if (BindingContext is TransactionViewModel viewModel)
            {
                View view;

                switch (viewModel.TransactionType)
                {
                    case TransactionType.Bonus:
                        view = new BonusTransactionView();
                        break;
                    case TransactionType.Cashback:
                        view = new CashbackTransactionView();
                        break;
                    case TransactionType.KarmaCash:
                        // KarmaCash uses the same layout as Cashback.
                        view = new CashbackTransactionView();
                        break;
                    default:
                        // Unlisted types keep whatever was shown before, which may be a view built
                        // for an earlier transaction.
                        view = Content;
                        break;
                }

                Content = view;
            }
        }

        #endregion
    }
}
