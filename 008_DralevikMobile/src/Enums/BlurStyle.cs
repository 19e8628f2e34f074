/*
 * Blur styles, from extra light to extra dark, plus regular and prominent.
 */
namespace Dralevik.Mobile.Enums
{
    public enum BlurStyle
    {
        ExtraLight,
        Light,
        Dark,
        ExtraDark,
        Regular,
        Prominent
    }
}
