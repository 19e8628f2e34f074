/*
 * Builds a coupon popup from a price, discount, currency, code and optional cashback percentage,
 * computing display strings and then binding itself as BindingContext so the XAML reads them. The
 * close command detaches the view from its parent layout. If the formatted original price exceeds
 * ten characters, the price texts are cleared, several labels are hidden and the coupon frame
 * moves to row 3 spanning two rows.
 */
using System;
using System.Windows.Input;

using Xamarin.Forms;

using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.Controls.WebBrowserControls
{
    public partial class CouponSuccessView : Grid
    {
        const int INVALID_PRICE_LENGTH = 10;

        ICommand _closeCommand;
        public ICommand CloseCommand
        {
            get
            {
                // Created on first access and reused afterwards.
                return _closeCommand ?? (_closeCommand = new Command(OnClosePopupCommand));
            }
        }


        public string Currency { get; }
        public string DiscountWholePart { get; }
        public string DiscountFractionalPart { get; }
        public string CouponCode { get; }
        public string CashbaskSize { get; }
        public string OriginalPrice { get; }
        public string PriceWithDiscount { get; }


        public CouponSuccessView(double initialPrice, double discount, string currency, string promoCode, double? stake)
        {
            InitializeComponent();

            Currency = currency;
            CouponCode = promoCode.ToUpper();
            OriginalPrice = Currency + initialPrice;
            PriceWithDiscount = Currency + (initialPrice - discount);

            // For example, a discount of 12.5 that formats as "12,5" gives whole "12" and
            // fractional "5"; when the format uses a dot, nothing splits and "12.5" stays whole.
            string[] split = Math.Round(discount, 2).ToString().Split(',');
            DiscountWholePart = split[0];
            if (split.Length > 1)
            {
                DiscountFractionalPart = split[1].Replace(".", "");
            }

            // Hides the separator span when there are no fractional digits, as with a discount of
            // 10.
            if (string.IsNullOrEmpty(DiscountFractionalPart))
            {
                dotSpan.Text = String.Empty;
            }

            if (stake.HasValue)
            {
                CashbaskSize = stake.ToString() + "%";
            }
            else
            {
                // Batching applies the child removal and the collapse of the row height as one
                // layout update.
                ContentGrid.BatchBegin();
                ContentGrid.Children.Remove(CashbackInformationStack);
                CashbackInfoRow.Height = 0;
                ContentGrid.BatchCommit();
            }

            if (OriginalPrice.Length > INVALID_PRICE_LENGTH)
            {
                TitleLabel.Text = AppResources.ValidCouponCode;

                PriceLabel.Text = Currency = DiscountFractionalPart = DiscountWholePart = PriceWithDiscount = OriginalPrice = string.Empty;

                CashbackInformationStack.IsVisible = WithoutKarmaLabel.IsVisible = WithKarmaLabel.IsVisible = WithTheCodeLabel.IsVisible = false;

                CouponFrame.SetValue(Grid.RowProperty, 3);
                CouponFrame.SetValue(Grid.RowSpanProperty, 2);
                CouponFrame.HeightRequest = 40;
                CouponFrame.VerticalOptions = LayoutOptions.Start;
            }

            // Set last so bindings read the final property values.
            BindingContext = this;
        }

        private void OnClosePopupCommand()
        {
            // Nothing happens unless the parent is a Layout<View>.
            var parent = Parent as Layout<View>;
            if (parent != null)
            {
                parent.Children.Remove(this);
            }
        }
    }
}
