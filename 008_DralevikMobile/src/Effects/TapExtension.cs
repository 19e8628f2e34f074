using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using Dralevik.Mobile.Extensions;

namespace Dralevik.Mobile.Effects
{
    /// <summary>
    /// Tap extentions for XF elements
    /// </summary>
    public class TapExtension
    {
        /// <summary>
        /// Bind a command with long press
        /// </summary>
        public static readonly BindableProperty LongPressCommandProperty = BindableExtensions.Create<ICommand, TapExtension>(
			"LongPressCommand",
			null,
			BindingMode.TwoWay, OnCommandPropertyChanged);

        /// <summary>
        /// Get long press command
        /// </summary>
        public static ICommand GetLongPressCommand(BindableObject element)
        {
            return (ICommand)element.GetValue(LongPressCommandProperty);
        }

        /// <summary>
        /// Set long press command
        /// </summary>
        public static void SetLongPressCommand(BindableObject element, ICommand value)
        {
            element.SetValue(LongPressCommandProperty, value);
        }

        /// <summary>
        /// Bind a command with tap event
        /// </summary>
        public static readonly BindableProperty TapCommandProperty = BindableExtensions.Create<ICommand, TapExtension>(
			"TapCommand",
			null,
			BindingMode.TwoWay, OnCommandPropertyChanged);

        /// <summary>
        /// Get tap command
        /// </summary>
        public static ICommand GetTapCommand(BindableObject element)
        {
            return (ICommand)element.GetValue(TapCommandProperty);
        }

        /// <summary>
        /// Set tap command
        /// </summary>
        public static void SetTapCommand(BindableObject element, ICommand value)
        {
            element.SetValue(TapCommandProperty, value);
        }

        /// <summary>
        /// Bind command parameter
        /// </summary>
        public static readonly BindableProperty TapCommandParameterProperty = BindableExtensions.Create<object, TapExtension>(
			"TapCommandParameter",
			null,
			BindingMode.TwoWay, OnCommandPropertyChanged);

        /// <summary>
        /// Get tap parameter
        /// </summary>
        public static object GetTapCommandParameter(BindableObject element)
        {
            return element.GetValue(TapCommandParameterProperty);
        }

        /// <summary>
        /// Set tap parameter
        /// </summary>
        public static void SetTapCommandParameter(BindableObject element, ICommand value)
        {
            element.SetValue(TapCommandParameterProperty, value);
        }

        /// <summary>
        /// On change handler
        /// </summary>
        static void OnCommandPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is VisualElement visualElement)
            {
                if (visualElement.Effects.FirstOrDefault(x => x is PressEffect) is PressEffect pressEffect)
                    visualElement.Effects.Remove(pressEffect);

                AttachEffect(visualElement);
            }
        }

        /// <summary>
        /// Attach an effect to tap
        /// </summary>
        static void AttachEffect(VisualElement element)
        {
            element.Effects.Add(new PressEffect(
                element,
                GetTapCommand(element), 
                GetTapCommandParameter(element), 
                GetLongPressCommand(element)));
        }

        /// <summary>
        /// Check default click handler
        /// </summary>
        static bool DefaultClickHandler(Element element)
        {
            var command = GetTapCommand(element);
            command?.Execute(GetTapCommandParameter(element));
        
            return command != null;
        }
    }
}
