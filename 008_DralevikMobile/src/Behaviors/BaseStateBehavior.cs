/*
 * Base behavior that exposes a selection state, an enabled flag and a selected flag as bindable
 * properties and sends a change to any of them into one virtual hook. Subclasses override
 * OnStateChanged to react, and read the three color properties when they do. The colors are plain
 * properties, not bindable ones, so changing only a color never calls the hook.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Xamarin.Forms;

namespace Dralevik.Mobile.Behaviors
{
    public class BaseStateBehavior<T> : BehaviorBase<T>
        where T : BindableObject
    {
        /// <summary>
        /// All three bindable properties share one change callback, so a subclass gets one
        /// OnStateChanged call for each property whose value changes; setting State and IsSelected
        /// together runs the hook twice.
        /// </summary>
        public static readonly BindableProperty StateProperty = BindableExtensions.Create<SelectableState,
                                                                    BaseStateBehavior<T>>(nameof(State),
                                                                    propertyChanged:
                                                                    OnSelectableStatePropertyChanged);

        public static readonly BindableProperty IsEnabledProperty = BindableExtensions.Create<bool,
                                                                        BaseStateBehavior<T>>(nameof(IsEnabled),
                                                                        propertyChanged:
                                                                        OnSelectableStatePropertyChanged);

        public static readonly BindableProperty IsSelectedProperty = BindableExtensions.Create<bool,
                                                                         BaseStateBehavior<T>>(nameof(IsSelected),
                                                                         propertyChanged:
                                                                         OnSelectableStatePropertyChanged);

        public Color SelectedColor { get; set; }

        public Color UnelectedColor { get; set; }

        public Color DisabledColor { get; set; }

        public SelectableState State
        {
            get => (SelectableState)GetValue(StateProperty);
            set => SetValue(StateProperty, value);
        }

        public bool IsEnabled
        {
            get => (bool)GetValue(IsEnabledProperty);
            set => SetValue(IsEnabledProperty, value);
        }

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        /// <summary>
        /// Static callback required by the bindable property system; it casts the owner to
        /// BaseStateBehavior&lt;T&gt; and forwards to the instance hook.
        /// </summary>
        private static void OnSelectableStatePropertyChanged(BindableObject bindable,
                                                             object oldValue,
                                                             object newValue)
        {
            ((BaseStateBehavior<T>)bindable).OnStateChanged();
        }

        /// <summary>
        /// Empty by default, so the base class does nothing when the state changes.
        /// </summary>
        protected virtual void OnStateChanged()
        {
        }
    }
}
