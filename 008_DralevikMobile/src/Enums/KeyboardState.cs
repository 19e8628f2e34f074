namespace Dralevik.Mobile.Enums
{
    public enum KeyboardState
    {
        /// <summary>
        /// Will and Did pairs tell before and after apart for show and hide.
        /// </summary>
        KeyboardWillShow,
        KeyboardDidShow,
        KeyboardWillHide,
        KeyboardDidHide,

        /// <summary>
        /// The keyboard has finished hiding: the same value as KeyboardDidHide.
        /// </summary>
        Closed = KeyboardDidHide
    }
}
