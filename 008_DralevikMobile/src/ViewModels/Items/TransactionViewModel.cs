/*
 * Wallet transaction row built from a TransactionResponseModel. The constructor formats the date
 * and amounts into display strings, maps the type and state with fallback values, and keeps store
 * details from the attached rule. Two cached commands act on it: one only records an analytics
 * event with the order and click ids. The other records an event and opens the store's shop link,
 * but only when a rule was present. Amount strings carry no minus sign; the sign is reported by
 * the two IsNegative flags.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModel.Wallet;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;

using TransactionStatusType = Dralevik.Mobile.Enums.TransactionStatus;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Items
{
    public class TransactionViewModel : ExtendedBindableObject
    {
        private ICommand _transactionStateCommand;
        private ICommand _openStoreCommand;

        #region Injected Services

        private ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();

        private WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();

        #endregion

        #region Public Properties

        public string TransactionAmount { get; }

        public string TransactionDateTime { get; }

        public string StoreName { get; }

        public string OrderId { get; }

        public string ClickId { get; }

        public string EarnAmount { get; }

        public string StoreImage { get; }

        public bool IsNegativeEarnAmount { get; }

        public bool IsNegativeTotalAmount { get; }

        public TransactionStatusType Status { get; }

        public TransactionType TransactionType { get; }

        public bool IsTormeTor { get; }

        public string RetailerDomain { get; }

        public ICommand TransactionStateCommand =>
            _transactionStateCommand ?? (_transactionStateCommand = new Command(OnTransactionStateCommand));

        public ICommand OpenStoreCommand =>
            _openStoreCommand ?? (_openStoreCommand = new AsyncCommand(OnOpenStoreCommandAsync));

        #endregion

        #region Private Fields

        /// <summary>
        /// -1 marks a transaction without a rule. OnOpenStoreCommandAsync does nothing while the
        /// field keeps that value.
        /// </summary>
        private int _ruleId = -1;

        #endregion

        #region Constructors

        public TransactionViewModel(TransactionResponseModel cashbackModel)
        {
            // Without CreatedAt, TransactionDateTime stays null.
            if (cashbackModel.CreatedAt.HasValue)
            {
                var date = cashbackModel.CreatedAt.Value;

                // Month names come from the invariant culture, so they are English whatever the
                // device language.
                var month = date.ToString("MMMM", CultureInfo.InvariantCulture).FirstCharToUpper();

                // Produces the unpadded day, the month name, a comma, then the 24-hour time.
                TransactionDateTime = $"{date.Day} {month}, {date:HH:mm}";
            }

            // TransactionType.None and TransactionStatus.Pending are passed to GetValue as the
            // fallback values.
            TransactionType = cashbackModel.Type.GetValue(TransactionType.None);
            Status = cashbackModel.State.GetValue(TransactionStatusType.Pending);

            // The flags are computed from the raw signed values because GetPriceString drops the
            // sign.
            IsNegativeTotalAmount = cashbackModel.Price < 0;
            TransactionAmount = GetPriceString(cashbackModel.Price);

            EarnAmount = "+ " + GetPriceString(cashbackModel.Value);
            IsNegativeEarnAmount = cashbackModel.Value < 0;

            OrderId = cashbackModel.OrderId;
            ClickId = cashbackModel.ClickId;

            IsTormeTor = cashbackModel.IsTormeTor.GetValueOrDefault();

            // Without a rule, StoreName, StoreImage and RetailerDomain remain null and _ruleId
            // stays -1.
            if (cashbackModel.Rule != null)
            {
                StoreName = cashbackModel.Rule?.Name;
                // A rule without a logo gets the default_store_icon image name instead.
                StoreImage = cashbackModel.Rule.Logo ?? "default_store_icon";
                RetailerDomain = cashbackModel.Rule.Domain;

                _ruleId = cashbackModel.Rule.Id;
            }
        }

        #endregion

        private void OnTransactionStateCommand()
        {
            var parameters = new Dictionary<string, string>
            {
                {"order_id", OrderId},
                {"click_id", ClickId}
            };
            TrackClickEvent("transactions", parameters);
        }

        private async Task OnOpenStoreCommandAsync()
        {
            if (_ruleId != -1)
            {
                var parameters = new Dictionary<string, string>
                {
                    {"store_name", StoreName},
                    {"order_id", OrderId},
                    {"click_id", ClickId}
                };
                TrackClickEvent("store", parameters);

                // The link is built from the user id, rule id and store name with the
                // mobile_wallet_page source, then opened with the rule id passed along.
                var url = RedirectHelper.GetRelativeShopUrl(SharedPreferences.UserId, _ruleId, StoreName, "mobile_wallet_page", false);
                await WebBrowserLauncher.OpenLinkAsync(url, StoreName, ruleId: _ruleId);
            }
        }

        private string GetPriceString(double value)
        {
            value = Math.Abs(value);
            // Formatting follows the current culture, so the decimal separator may be a comma or a
            // point. Splitting on both and rejoining with a point gives the same result either
            // way. For example, 12.5 formats as 12.50 or 12,50, splits into 12 and 50, and returns
            // $12.50.
            var priceStrings = string.Format("{0:0.00}", value).Split(new[] {',', '.'});

            // Text without exactly one separator, such as the culture's NaN or infinity symbol,
            // yields an empty string.
            if (priceStrings.Length != 2)
            {
                return string.Empty;
            }

            return "$" + priceStrings[0] + "." + priceStrings[1];
        }
    }
}
