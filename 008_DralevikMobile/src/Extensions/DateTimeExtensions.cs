/*
 * Formats past DateTime values as localized "time ago" strings from AppResources texts, and offers
 * small helpers for tick truncation, Unix-epoch milliseconds and a month-day label. Both
 * relative-time methods take elapsed seconds against the current UTC time and walk a ladder of
 * thresholds built from the constants below, returning the first bucket that matches. Months count
 * as 30 days and a YEAR threshold as 360 days.
 */
using System;
using System.Globalization;

namespace Dralevik.Mobile.Extensions
{
    public static class DateTimeExtensions
    {
        const int SECOND = 1;
        const int MINUTE = 60;
        const int HOUR = 60 * MINUTE;
        const int DAY = 24 * HOUR;
        const int MONTH = 30 * DAY;
        const int YEAR = 12 * MONTH;
        /// <summary>
        /// Ticks of 1970-01-01 00:00, the Unix epoch.
        /// </summary>
        const long EPOCH_TICK = 621355968000000000L;

        public static string ToRelativeTimeString(this DateTime dateTime, bool isShort = false)
        {
            // The input is converted to UTC first; a future date gives a negative delta, which
            // lands in the "just now" branch.
            var ts = new TimeSpan(DateTime.UtcNow.Ticks - dateTime.ToUniversalTime().Ticks);
            double delta = ts.TotalSeconds;

            if (delta < 1 * SECOND)
            {
                return Resources.AppResources.JustNow;
            }

            if (delta < 1 * MINUTE)
            {
                // Uses the Seconds component of the span, so 45 seconds gives "45" plus the
                // seconds suffix.
                return ts.Seconds == 1 ? Resources.AppResources.MainOneSecondAgoText : ts.Seconds.ToString() + (isShort ? Resources.AppResources.ShortSecondsAgoText : Resources.AppResources.MainSecondsAgoText);
            }

            if (delta < 60 * MINUTE)
            {
                return ts.Minutes == 1 ? Resources.AppResources.MainAMinuteAgoText : ts.Minutes.ToString() + (isShort ? Resources.AppResources.ShortMinutesAgoText : Resources.AppResources.MainMinutesAgoText);
            }

            if (delta < DAY)
            {
                return ts.Hours == 1 ? Resources.AppResources.MainAnHourAgoText : ts.Hours.ToString() + (isShort ? Resources.AppResources.ShortHoursAgoText : Resources.AppResources.MainHoursAgoText);
            }

            if (delta < 30 * DAY)
            {
                return ts.Days == 1 ? Resources.AppResources.MainYesterdayText : ts.Days.ToString() + (isShort ? Resources.AppResources.ShortDaysAgoText : Resources.AppResources.MainDaysAgoText);
            }

            if (delta < 12 * MONTH)
            {
                // Example: 75 days gives floor(2.5) = 2 months, while 30 to 59 days yield 1 and
                // take the one-month text.
                int months = Convert.ToInt32(Math.Floor((double)ts.Days / 30));
                return months > 1 ? months.ToString() + (isShort ? Resources.AppResources.ShortMonthsAgoText : Resources.AppResources.MainMonthsAgoText) : Resources.AppResources.MainOneMonthAgoText;
            }

            // Divides by 365 although the threshold above is 360 days, so 360 to 729 days give 0
            // or 1 and both return the one-year text.
            int years = Convert.ToInt32(Math.Floor((double)ts.Days / 365));
            return years > 1 ? years.ToString() + (isShort ? Resources.AppResources.ShortYearsAgoText : Resources.AppResources.MainYearsAgoText) : Resources.AppResources.MainOneYearAgoText;
        }

        public static string SetupLastCouponsSuccessUsing(this DateTime dateTime)
        {
            var dateTimeNow = DateTime.Now;

            dateTimeNow = dateTimeNow.ToUniversalTime();

            // Unlike ToRelativeTimeString, the input's ticks are used as they are, so it is
            // compared to UTC now without any conversion.
            var total = TimeSpan.FromTicks(dateTimeNow.Ticks - dateTime.Ticks);
            // Rounds to whole seconds, so 59.5 seconds becomes 60 and already takes the one-minute
            // branch.
            double delta = System.Math.Round(total.TotalSeconds, MidpointRounding.AwayFromZero);

            if (delta < 1 * MINUTE)
            {
                return Resources.AppResources.CouponWorkedJustNow;
            }
            if (delta < 2 * MINUTE)
            {
                return string.Format(Resources.AppResources.CouponWorked, Resources.AppResources.MainAMinuteAgoText);
            }
            if (delta < 60 * MINUTE)
            {
                // Integer division floors: 150 seconds gives 2 minutes.
                var diff = (int)(delta / 60);
                return string.Format(Resources.AppResources.CouponWorked, $"{diff}{Resources.AppResources.MainMinutesAgoText}");
            }
            if (delta < 120 * MINUTE)
            {
                return string.Format(Resources.AppResources.CouponWorked, Resources.AppResources.MainAnHourAgoText);
            }
            if (delta < DAY)
            {
                var diff = (int)(delta / 3600);
                return string.Format(Resources.AppResources.CouponWorked, $"{diff}{Resources.AppResources.MainHoursAgoText}");
            }
            if (delta < 2 * DAY)
            {
                return string.Format(Resources.AppResources.CouponWorked, Resources.AppResources.MainOneDayAgoText);
            }
            if (delta < 30 * DAY)
            {
                var diff = (int)(delta / 86400);
                return string.Format(Resources.AppResources.CouponWorked, $"{diff}{Resources.AppResources.MainDaysAgoText}");
            }
            if (delta < 12 * MONTH)
            {
                // The ratio is at least 1 here, so only exactly 30 days hits the one-month text;
                // 45 days gives 1.5, cast to 1, shown with the plural months text.
                return (delta / (30 * DAY) <= 1) ? string.Format(Resources.AppResources.CouponWorked, Resources.AppResources.MainOneMonthAgoText) : string.Format(Resources.AppResources.CouponWorked, $"{(int)(delta / (30 * DAY))}{Resources.AppResources.MainMonthsAgoText}");
            }

            // Example: 400 days over 360 days is about 1.11, cast to 1 and shown with the plural
            // years text.
            return (delta / (12 * MONTH) <= 1) ? string.Format(Resources.AppResources.CouponWorked, Resources.AppResources.MainOneYearAgoText) : string.Format(Resources.AppResources.CouponWorked, $"{(int)(delta / (12 * MONTH))}{Resources.AppResources.MainYearsAgoText}");
        }

        public static DateTime Truncate(this DateTime dateTime, long resolution)
        {
            // Resolution is in ticks, so TimeSpan.TicksPerSecond drops the sub-second part; the
            // Kind is kept and a zero resolution throws DivideByZeroException.
            return new DateTime(dateTime.Ticks - (dateTime.Ticks % resolution), dateTime.Kind);
        }

        public static long ToJSTicks(this DateTime dateTime)
        {
            // Ticks are read without UTC conversion, so the result is only epoch milliseconds when
            // the value is already UTC.
            return (dateTime.Ticks - EPOCH_TICK) / TimeSpan.TicksPerMillisecond;
        }

        public static string ToShortMonthDayValue(this DateTime dateTime)
        {
            // Invariant culture gives English abbreviations, so January 5 becomes "JAN 5".
            string month = dateTime.ToString("MMM", CultureInfo.InvariantCulture).ToUpper();
            int day = dateTime.Day;
            return string.Format("{0} {1}", month, day);
        }
    }
}
