using System.ComponentModel;
using Xamarin.Forms;

namespace Dralevik.Mobile.Behaviors
{
    /// <summary>
    /// Keeps a label's text to MaxNumberOfCharacters: a longer text is cut and ends with an
    /// ellipsis.
    /// </summary>
    public class MaxNumberOfCharactersBehavior : BehaviorBase<Label>
    {
        private const string ELLIPSIS = "…";

        public int MaxNumberOfCharacters { get; set; }

        protected override void OnAttachedTo(Label bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.PropertyChanged += OnLabelPropertyChanged;
            Shorten(bindable);
        }

        protected override void OnDetachingFrom(Label bindable)
        {
            bindable.PropertyChanged -= OnLabelPropertyChanged;
            base.OnDetachingFrom(bindable);
        }

        private void OnLabelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Label.TextProperty.PropertyName)
            {
                Shorten((Label)sender);
            }
        }

        private void Shorten(Label label)
        {
            var text = label.Text;
            if (MaxNumberOfCharacters <= 0 || string.IsNullOrEmpty(text) || text.Length <= MaxNumberOfCharacters)
            {
                return;
            }

            // The shortened text is within the limit, so the change it raises ends here.
            label.Text = text.Substring(0, MaxNumberOfCharacters - ELLIPSIS.Length).TrimEnd() + ELLIPSIS;
        }
    }
}
