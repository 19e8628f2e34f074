/*
 * Cashback time filters, each tagged with a Description string. Members are numbered 0 to 3 in
 * declaration order, so LastWeek is the default value.
 */
using System.ComponentModel;

namespace Dralevik.Mobile.Enums
{
    public enum CashbacksFilter
    {
        [Description("last_week")]
        LastWeek,

        [Description("last_month")]
        LastMonth,

        [Description("last_three_months")]
        LastThreeMonths,

        [Description("all")]
        All,
    }
}
