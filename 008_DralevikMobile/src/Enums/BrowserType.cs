/*
 * Whether a link opens in an internal or an external browser.
 */
namespace Dralevik.Mobile.Enums
{
    public enum BrowserType
    {
        Internal,
        External
    }
}
