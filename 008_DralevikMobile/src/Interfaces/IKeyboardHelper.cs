/*
 * A single call that hides the on-screen keyboard.
 */
namespace Dralevik.Mobile.Interfaces
{
    public interface IKeyboardHelper
    {
        void HideKeyboard();
    }
}
