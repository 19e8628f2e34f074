/*
 * Undoes text changes on an entry that bring in non-digits, while empty or all-digit text is left
 * alone. Setting Text again raises TextChanged, which the all-digit check then lets through.
 */
using System.Linq;
using Xamarin.Forms;

namespace Dralevik.Mobile.Behaviors
{
    /// <summary>
    /// Lets only digits into the entry: a change that brings in anything else is undone.
    /// </summary>
    public class NumericValidationBehavior : BehaviorBase<Entry>
    {
        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnEntryTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= OnEntryTextChanged;
            base.OnDetachingFrom(bindable);
        }

        private static void OnEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            var newText = e.NewTextValue;
            if (string.IsNullOrEmpty(newText) || newText.All(char.IsDigit))
            {
                return;
            }

            // If the old text was all digits it comes back, e.g. "12" typed to "12a" returns to
            // "12"; otherwise only the new text's digits are kept.
            var oldText = e.OldTextValue;
            ((Entry)sender).Text = string.IsNullOrEmpty(oldText) || oldText.All(char.IsDigit)
                ? oldText
                : new string(newText.Where(char.IsDigit).ToArray());
        }
    }
}
