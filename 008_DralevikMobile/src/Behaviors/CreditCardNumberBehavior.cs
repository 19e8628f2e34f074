/*
 * Entry behavior for card numbers that rejects non-digit input and picks a mask and card type from
 * the digits typed so far before handing off to the masked-formatting base.
 */
using System.Linq;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Services;
using Xamarin.Forms;

namespace Dralevik.Mobile.Behaviors
{
    public class CreditCardNumberBehavior : MaskedBehavior
    {
        public CardType CardType { get; set; }

        protected override void OnTextChanged(object sender,
                                              TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(AssociatedObject?.Text))
            {
                var isValid = AssociatedObject.Text.ToCharArray().All(c => char.IsDigit(c) || char.IsWhiteSpace(c));

                if (!isValid)
                {
                    // Any character other than a digit or whitespace restores the previous text
                    // and skips masking; typing "a" after "41" puts the text back to "41".
                    AssociatedObject.Text = e.OldTextValue;
                    return;
                }

                var cardMask = CardMaskFactory.Get(AssociatedObject.Text);

                Mask = cardMask.Mask;
                CardType = cardMask.Type;

                base.OnTextChanged(sender, e);
            }
        }
    }
}
