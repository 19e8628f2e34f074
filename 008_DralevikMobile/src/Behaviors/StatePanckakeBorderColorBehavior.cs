using Dralevik.Mobile.Controls;

namespace Dralevik.Mobile.Behaviors
{
    /// <summary>
    /// Colours the panel's border by its state: DisabledColor when not enabled, SelectedColor when
    /// selected, UnelectedColor otherwise.
    /// </summary>
    public class StatePanckakeBorderColorBehavior : BaseStateBehavior<PancakeView>
    {
        protected override void OnAttachedTo(PancakeView bindable)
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

            AssociatedObject.BorderColor = !IsEnabled
                ? DisabledColor
                : IsSelected ? SelectedColor : UnelectedColor;
        }
    }
}
