/*
 * Helpers for a nullable cashback percentage: availability checks, the boosted "plus" percentage,
 * sale text formatting and analytics event names. IsPlusPreLaunchAvailable also needs a positive
 * value and a flag on WalletService, resolved from the dependency container.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using System;

namespace Dralevik.Mobile.Extensions
{
    public static class CashbackExtensions
    {
        private const double X_CASHBACK_PLUS_PERCENTAGE = 2.7;
        private const double MAX_CASHBACK_PERCENTAGE = 99;
        private const double DRALEVIK_ROUNDING_VALUE = 0.8;

        public static bool IsCashbackAvailable(this double? cashbackValue) => cashbackValue.HasValue && cashbackValue.Value > 0;

        public static bool IsPlusPreLaunchAvailable(this double? cashbackValue) => cashbackValue.IsCashbackAvailable() && DependencyService.Container.Resolve<WalletService>().IsPlusPreLaunchAvailable;

        public static double? GetCashbackPlusValue(this double? cashbackValue)
        {
            double? result = default;

            if (cashbackValue != null)
            {
                // A null input returns null. Otherwise the value is multiplied by 2.7 and rounded
                // up only when the fractional part is at least 0.8; otherwise it is truncated. For
                // example, 3 gives 8.1 and then 8, 5 gives 13.5 and then 13, 7 gives about 18.9
                // and then 19, and 40 gives 108, which is capped to 99.
                var cashbackPlus = cashbackValue.Value * X_CASHBACK_PLUS_PERCENTAGE;

                // Round up for decimal remainders greather than or equal to 0.8
                result = cashbackPlus - (int)cashbackPlus >= DRALEVIK_ROUNDING_VALUE ? (int)cashbackPlus + 1 : (int)cashbackPlus;

                // Keep parity with backend
                if (result > MAX_CASHBACK_PERCENTAGE)
                {
                    result = MAX_CASHBACK_PERCENTAGE;
                }
            }

            return result;
        }

        public static string ToSaleString(this double stakeValue) => ToSaleString(stakeValue, AppResources.UpToKarmaCashOnStores);

        /// <summary>
        /// The value is formatted with at most two decimals, and a comma separator is replaced by a
        /// dot, so a German locale's "2,5" becomes "2.5". That text fills {0} in the template.
        /// </summary>
        public static string ToSaleString(this double stakeValue, string stringTemplate) => string.Format(stringTemplate, stakeValue.ToString("0.##").Replace(',', '.'));

        public static string ToEventName(this CashbackType cashbackType) => cashbackType == CashbackType.Plus ? "cashback_plus" : "cashback";
    }
}
