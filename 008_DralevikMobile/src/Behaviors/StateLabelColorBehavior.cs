using Xamarin.Forms;

namespace Dralevik.Mobile.Behaviors
{
    /// <summary>
    /// Colours the label's text by its state: DisabledColor when not enabled, SelectedColor when
    /// selected, UnelectedColor otherwise.
    /// </summary>
    public class StateLabelColorBehavior : BaseStateBehavior<Label>
    {
        protected override void OnAttachedTo(Label bindable)
        {
            base.OnAttachedTo(bindable);
            OnStateChanged();
        }

        protected override void OnStateChanged()
        {
            if (AssociatedObject == null)
            {
                return;
            }

            AssociatedObject.TextColor = !IsEnabled
                ? DisabledColor
                : IsSelected ? SelectedColor : UnelectedColor;
        }
    }
}
