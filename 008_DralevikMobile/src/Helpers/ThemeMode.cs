/*
 * Two app themes with explicit values 0 and 1.
 */
namespace Dralevik.Mobile.Helpers
{
    public enum ThemeMode
    {
        Dralevik = 0,
        Karma = 1
    }
}
