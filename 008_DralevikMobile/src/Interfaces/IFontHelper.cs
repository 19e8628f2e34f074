/*
 * Loads a SkiaSharp typeface from a font asset by name.
 */
using SkiaSharp;

namespace Dralevik.Mobile.Interfaces
{
    public interface IFontHelper
    {
        SKTypeface GetSkiaTypefaceFromAssetFont(string fontName);
    }
}
