/*
 * Returns the message argument exactly as it was passed in.
 */
namespace Dralevik.Mobile.Helpers
{
    public static class GeneralHelper
    {
        public static string GetFormattedMessageString(string message, string additionalQAInformation)
        {
            return message;
        }
    }
}
