using System.Text;
using Xamarin.Forms;

namespace Dralevik.Mobile.Behaviors
{
    /// <summary>
    /// Lays the typed characters into Mask: each 'X' takes the next character, any other mask
    /// character is put in as written, but only when a typed character follows it. Characters
    /// beyond the mask's places are dropped. For example "4242424242" with "XXXX XXXX XXXX XXXX"
    /// becomes "4242 4242 42".
    /// </summary>
    public class MaskedBehavior : BehaviorBase<Entry>
    {
        private const char PLACEHOLDER = 'X';

        public string Mask { get; set; }

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(bindable);
        }

        protected virtual void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = AssociatedObject;
            if (entry == null || string.IsNullOrEmpty(Mask) || string.IsNullOrEmpty(entry.Text))
            {
                return;
            }

            var maskedText = ApplyMask(entry.Text);
            // Setting Text raises TextChanged again; the masked text masks to itself, so this stops.
            if (entry.Text != maskedText)
            {
                entry.Text = maskedText;
            }
        }

        private string ApplyMask(string text)
        {
            var characters = new StringBuilder();
            foreach (var character in text)
            {
                if (Mask.IndexOf(character) < 0 || character == PLACEHOLDER)
                {
                    characters.Append(character);
                }
            }

            var result = new StringBuilder();
            var index = 0;
            foreach (var maskCharacter in Mask)
            {
                if (index >= characters.Length)
                {
                    break;
                }

                if (maskCharacter == PLACEHOLDER)
                {
                    result.Append(characters[index]);
                    index++;
                }
                else
                {
                    result.Append(maskCharacter);
                }
            }

            return result.ToString();
        }
    }
}
