/*
 * Strips everything but digits from the card number, then tests the leading digits against each
 * network's prefix ranges in a fixed order and returns the first match as a CardTypeMask with its
 * grouping. Text that is too short or matches no range gets Default with the sixteen-digit mask.
 * For example "5500 00" gives the prefix 55, which lies within 51–55, so the result is MasterCard.
 */
using System.Linq;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models;

namespace Dralevik.Mobile.Behaviors
{
    /// <summary>
    /// Picks the card network and its number grouping from the first digits of a card number.
    /// </summary>
    public static class CardMaskFactory
    {
        private const string SIXTEEN_DIGITS_MASK = "XXXX XXXX XXXX XXXX";
        /// <summary>
        /// Groups of 4, 6 and 5 hold 15 digits; the Diners mask below holds 14 and the UnionPay
        /// mask 19.
        /// </summary>
        private const string AMEX_MASK = "XXXX XXXXXX XXXXX";
        private const string DINERS_MASK = "XXXX XXXXXX XXXX";
        private const string UNION_PAY_MASK = "XXXX XXXX XXXX XXXX XXX";

        public static CardTypeMask Get(string cardNumber)
        {
            var digits = new string((cardNumber ?? string.Empty).Where(char.IsDigit).ToArray());

            // A prefix longer than the digits typed so far never matches, so the type can change
            // while a number is typed: "3" is Default until "34" makes it Amex.
            if (HasPrefix(digits, 34, 37, 2))
            {
                return Create(CardType.Amex, AMEX_MASK);
            }

            if (HasPrefix(digits, 300, 305, 3) || HasPrefix(digits, 36, 36, 2) || HasPrefix(digits, 38, 39, 2))
            {
                return Create(CardType.Diners, DINERS_MASK);
            }

            if (HasPrefix(digits, 4, 4, 1))
            {
                return Create(CardType.Visa, SIXTEEN_DIGITS_MASK);
            }

            if (HasPrefix(digits, 51, 55, 2) || HasPrefix(digits, 2221, 2720, 4))
            {
                return Create(CardType.MasterCard, SIXTEEN_DIGITS_MASK);
            }

            if (HasPrefix(digits, 6011, 6011, 4) || HasPrefix(digits, 644, 649, 3) || HasPrefix(digits, 65, 65, 2))
            {
                return Create(CardType.Discover, SIXTEEN_DIGITS_MASK);
            }

            if (HasPrefix(digits, 3528, 3589, 4))
            {
                return Create(CardType.Jcb, SIXTEEN_DIGITS_MASK);
            }

            if (HasPrefix(digits, 62, 62, 2))
            {
                return Create(CardType.UnionPay, UNION_PAY_MASK);
            }

            return Create(CardType.Default, SIXTEEN_DIGITS_MASK);
        }

        /// <summary>
        /// True when the first prefixLength digits, read as a number, lie between from and to.
        /// </summary>
        private static bool HasPrefix(string digits, int from, int to, int prefixLength)
        {
            if (digits.Length < prefixLength)
            {
                return false;
            }

            // The prefix is compared as a number, so the range 2221–2720 covers every four-digit
            // start from 2221 to 2720.
            var prefix = int.Parse(digits.Substring(0, prefixLength));
            return prefix >= from && prefix <= to;
        }

        private static CardTypeMask Create(CardType type, string mask)
        {
            return new CardTypeMask
            {
                Type = type,
                Mask = mask
            };
        }
    }
}
