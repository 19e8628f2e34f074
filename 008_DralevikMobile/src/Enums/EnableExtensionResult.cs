/*
 * Possible answers to an enable-extension prompt: show how, already enabled, or close.
 */
namespace Dralevik.Mobile.Enums
{
    public enum EnableExtensionResult
    {
        ShowMeHow,
        IAlreadyEnabledIt,
        Close
    }
}
