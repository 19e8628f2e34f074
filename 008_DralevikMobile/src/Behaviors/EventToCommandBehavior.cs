/*
 * Binds a view event to an ICommand by reflection: Subscribe finds the event by name on the view's
 * runtime type, builds a delegate of that event's handler type over OnEventRaised and adds it to
 * the view. The handler and EventInfo are kept so Unsubscribe can remove exactly that delegate on
 * detach or when EventName changes while attached. OnEventRaised runs Command only when CanExecute
 * accepts the event arguments.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dralevik.Mobile.Behaviors
{
    /// <summary>
    /// Runs Command when the attached view raises the event named EventName, with the event's
    /// arguments as the command parameter.
    /// </summary>
    public class EventToCommandBehavior : BehaviorBase<View>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior), null,
                propertyChanged: OnEventNameChanged);

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        /// <summary>
        /// Looked up once; OnEventRaised takes object for both parameters, so the one method can
        /// back the handler type of different events.
        /// </summary>
        private static readonly MethodInfo _onEventRaisedMethod =
            typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEventRaised));

        private EventInfo _eventInfo;
        private Delegate _eventHandler;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            Subscribe(bindable, EventName);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            Unsubscribe(bindable);
            base.OnDetachingFrom(bindable);
        }

        private static void OnEventNameChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var behavior = (EventToCommandBehavior)bindable;
            // Before attaching, the new name is only stored; OnAttachedTo reads EventName at that
            // point.
            if (behavior.AssociatedObject == null)
            {
                return;
            }

            // The old handler has to come off the old event before the fields are replaced by the
            // new subscription.
            behavior.Unsubscribe(behavior.AssociatedObject);
            behavior.Subscribe(behavior.AssociatedObject, (string)newValue);
        }

        private void Subscribe(View view, string eventName)
        {
            if (string.IsNullOrWhiteSpace(eventName))
            {
                return;
            }

            // An unknown event name throws when the behavior is attached or the name changes, not
            // when the event fires.
            _eventInfo = view.GetType().GetRuntimeEvent(eventName)
                ?? throw new ArgumentException($"{nameof(EventToCommandBehavior)}: {view.GetType().Name} has no event named {eventName}.");

            _eventHandler = _onEventRaisedMethod.CreateDelegate(_eventInfo.EventHandlerType, this);
            _eventInfo.AddEventHandler(view, _eventHandler);
        }

        private void Unsubscribe(View view)
        {
            if (_eventInfo != null && _eventHandler != null)
            {
                _eventInfo.RemoveEventHandler(view, _eventHandler);
            }

            // Cleared so that a second Unsubscribe, or one after an empty name, removes nothing.
            _eventInfo = null;
            _eventHandler = null;
        }

        private void OnEventRaised(object sender, object eventArgs)
        {
            var command = Command;
            if (command != null && command.CanExecute(eventArgs))
            {
                command.Execute(eventArgs);
            }
        }
    }
}
