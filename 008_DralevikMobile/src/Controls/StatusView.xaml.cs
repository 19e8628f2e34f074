/*
 * Shows a coloured badge with an icon for an order or transaction status given as a string.
 * Setting the bindable Status property runs a static change callback, which parses the string into
 * the enum chosen by Type. It then sets the background colour, the icon source and the view's
 * visibility. Type is read only when Status changes, so it must be set first.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    public partial class StatusView : ContentView
    {
        /// <summary>
        /// Changing this after Status is set does not redraw the badge. A value outside Order and
        /// Transaction makes every status change a no-op.
        /// </summary>
        public StatusType Type { get; set; }

        public string Status
        {
            get { return (string)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        public StatusView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The callback is shared by all instances, so the cast finds the one that changed; any
        /// other bindable is ignored.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private static void OnStatusPropertyChanged(BindableObject bindable, object oldValue, object newValue) =>
            (bindable as StatusView)?.SetStatus(newValue);

        private void SetStatus(object newValue)
        {
            switch (Type)
            {
                case StatusType.Order:
                    // Parsing ignores case, so "pending" maps to Pending. A string that fails to
                    // parse changes nothing, and the previous look stays.
                    if (Enum.TryParse((string)newValue, true, out OrderStatus orderStatus))
                        SetOrderStatus(orderStatus);
                    break;
                case StatusType.Transaction:
                    if (Enum.TryParse((string)newValue, true, out TransactionStatus transactionStatus))
                        SetTransactionStatus(transactionStatus);
                    break;
            }
        }

        private void SetOrderStatus(OrderStatus status)
        {
            switch (status)
            {
                case OrderStatus.Pending:
                    BackgroundView.BackgroundColor = Color.FromHex("#FFA614");
                    ImageView.Source = "ic_pending";
                    self.IsVisible = true;
                    break;
                case OrderStatus.Cancelled:
                    BackgroundView.BackgroundColor = Color.FromHex("#F4438E");
                    ImageView.Source = "ic_reject";
                    self.IsVisible = true;
                    break;
                // Any other status hides the view, while the last colour and icon stay set.
                default:
                    self.IsVisible = false;
                    break;
            }
        }

        private void SetTransactionStatus(TransactionStatus status)
        {
            switch (status)
            {
                case TransactionStatus.Pending:
                    BackgroundView.BackgroundColor = Color.FromHex("#FFA614");
                    ImageView.Source = "ic_pending";
                    self.IsVisible = true;
                    break;
                case TransactionStatus.Cancelled:
                    BackgroundView.BackgroundColor = Color.FromHex("#F4438E");
                    ImageView.Source = "ic_reject";
                    self.IsVisible = true;
                    break;
                default:
                    self.IsVisible = false;
                    break;
            }
        }

        /// <summary>
        /// The callback registered here is what links the Status property to SetStatus.
        /// </summary>
        public static BindableProperty StatusProperty =
            BindableExtensions.Create<string, StatusView>(nameof(Status), null, BindingMode.TwoWay,
                OnStatusPropertyChanged);
    }
}
