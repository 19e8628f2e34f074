/*
 * Keeps a labeled switch and the IsToggled property in step in both directions. A value set on
 * IsToggled reaches the inner switch through OnIsToggledChanged, and a toggle of the inner switch
 * comes back through OnSwitchToggled. The _isSyncingSwitch flag shared by the two handlers lets
 * only toggles that did not start from IsToggled reach SwitchToggledCommand.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// A text with a switch at its end. A toggle made by the user updates IsToggled and runs
    /// SwitchToggledCommand with the new value; values set from outside only move the switch.
    /// </summary>
    public class LabeledSwitch : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(LabeledSwitch), null);

        /// <summary>
        /// Two-way by default, so the value written back in OnSwitchToggled also updates the source
        /// IsToggled is bound to.
        /// </summary>
        public static readonly BindableProperty IsToggledProperty = BindableProperty.Create(nameof(IsToggled), typeof(bool), typeof(LabeledSwitch), false, BindingMode.TwoWay, propertyChanged: OnIsToggledChanged);

        public static readonly BindableProperty IsAvailableProperty = BindableProperty.Create(nameof(IsAvailable), typeof(bool), typeof(LabeledSwitch), true);

        public static readonly BindableProperty SwitchToggledCommandProperty = BindableProperty.Create(nameof(SwitchToggledCommand), typeof(ICommand), typeof(LabeledSwitch));

        public static readonly BindableProperty LabelStyleProperty = BindableProperty.Create(nameof(LabelStyle), typeof(Style), typeof(LabeledSwitch), null);

        private readonly Switch _switch;
        /// <summary>
        /// True only while OnIsToggledChanged pushes a value into _switch, so the Toggled event
        /// raised by that push is ignored.
        /// </summary>
        private bool _isSyncingSwitch;

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public bool IsToggled
        {
            get => (bool)GetValue(IsToggledProperty);
            set => SetValue(IsToggledProperty, value);
        }

        /// <summary>
        /// While false the switch is shown but cannot be toggled.
        /// </summary>
        public bool IsAvailable
        {
            get => (bool)GetValue(IsAvailableProperty);
            set => SetValue(IsAvailableProperty, value);
        }

        public ICommand SwitchToggledCommand
        {
            get => (ICommand)GetValue(SwitchToggledCommandProperty);
            set => SetValue(SwitchToggledCommandProperty, value);
        }

        public Style LabelStyle
        {
            get => (Style)GetValue(LabelStyleProperty);
            set => SetValue(LabelStyleProperty, value);
        }

        public LabeledSwitch()
        {
            var label = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            // StyleProperty here is the inherited VisualElement one, so LabelStyle styles the
            // label; IsEnabledProperty below works the same way, so IsAvailable enables or
            // disables only the switch.
            label.SetBinding(StyleProperty, new Binding(nameof(LabelStyle), source: this));

            _switch = new Switch
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            _switch.SetBinding(IsEnabledProperty, new Binding(nameof(IsAvailable), source: this));
            _switch.Toggled += OnSwitchToggled;

            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { label, _switch }
            };
        }

        /// <summary>
        /// Binds one of this view's properties to a path on its BindingContext, because the Binding
        /// is created without a source.
        /// </summary>
        protected void SetBinding(BindableProperty targetProperty, string path)
        {
            SetBinding(targetProperty, new Binding(path));
        }

        private static void OnIsToggledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var labeledSwitch = (LabeledSwitch)bindable;
            // The switch raises Toggled synchronously when its value changes, so the flag must
            // stay set around the assignment or an outside change would also run
            // SwitchToggledCommand.
            labeledSwitch._isSyncingSwitch = true;
            labeledSwitch._switch.IsToggled = (bool)newValue;
            labeledSwitch._isSyncingSwitch = false;
        }

        private void OnSwitchToggled(object sender, ToggledEventArgs e)
        {
            if (_isSyncingSwitch)
            {
                return;
            }

            // This calls OnIsToggledChanged, which writes the same value back into the switch; no
            // second Toggled follows because the value is unchanged.
            IsToggled = e.Value;

            // The command receives the new state, true for on, and is skipped when unset or when
            // CanExecute returns false.
            if (SwitchToggledCommand?.CanExecute(e.Value) == true)
            {
                SwitchToggledCommand.Execute(e.Value);
            }
        }
    }
}
