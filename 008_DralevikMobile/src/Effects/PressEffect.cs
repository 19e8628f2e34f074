using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Essentials;
using Dralevik.Mobile.Extensions;

namespace Dralevik.Mobile.Effects
{
    /// <summary>
    /// Press effect for XF element
    /// </summary>
    public class PressEffect : RoutingEffect
    {
        /// <summary>
        /// Tap command for view
        /// </summary>
        readonly ICommand _tapCommand;
        
        /// <summary>
        /// Long press command for view
        /// </summary>
        readonly ICommand _longPressCommand;

        /// <summary>
        /// Has tap command
        /// </summary>
        public bool IsCanBeTapped => _tapCommand != null;
        
        /// <summary>
        /// Has long press command
        /// </summary>
        public bool IsCanBeLongPressed => _longPressCommand != null;

        /// <summary>
        /// Parameters of command
        /// </summary>
        readonly object _tapCommandParameter;
        
        /// <summary>
        /// View element
        /// </summary>
        readonly VisualElement _element;

        /// <summary>
        /// The commands and parameter are fixed at construction. TapExtension replaces the whole
        /// effect when any of them changes.
        /// </summary>
        public PressEffect(VisualElement element, ICommand tapCommand, object tapCommandParameter, ICommand longPressCommand)
            : base("Dralevik.Mobile.Effects.PressEffect")
        {
            _tapCommand = tapCommand;
            _tapCommandParameter = tapCommandParameter;
            _longPressCommand = longPressCommand;
            _element = element;
        }

        /// <summary>
        /// Raise tap command
        /// </summary>
        public void RaiseTapCommand() => _tapCommand?.Execute(_tapCommandParameter);

        /// <summary>
        /// Raise lomg press command
        /// </summary>
        public void RaiseLongPressCommand()
        {
            DeviceExtensions.OnPlatform(() =>
            {
                // Default haptic feedback for iOS
                HapticFeedback.Perform(HapticFeedbackType.LongPress);
            }, () =>
            {
                // Vibrate for 25 milliseconds
                Vibration.Vibrate(25);
            });

            _longPressCommand?.Execute(null);
        }
    }
}
