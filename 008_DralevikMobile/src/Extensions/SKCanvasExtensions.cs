/*
 * Skia text helpers: one shrinks a paint's text size until a string fits a width, the other turns
 * a font name into a typeface loaded from app assets, falling back to a bold system font family.
 */
using System.Linq;
using SkiaSharp;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Services;
using SkiaSharpSKPaint = SkiaSharp.SKPaint;

namespace Dralevik.Mobile.Extensions
{
    /// <summary>
    /// Class of extensions for Skia
    /// </summary>
    public static class SKCanvasExtensions
    {
        const string FONT_FORMAT_TTF = ".ttf";

        /// <summary>
        /// Install the settings for the character brush
        /// </summary>
        /// <param name="textBrush">Character brush</param>
        /// <param name="rectangleWidth">Text line width</param>
        /// <param name="text">Line text</param>
        public static void SetupTextBrush(this SkiaSharpSKPaint textBrush, float rectangleWidth, string text)
        {
            // Starts at 35 and steps down by 5 until the text fits, then drops one more step. For
            // example, if the text first fits at 25, the loop stops there and the size ends at 20;
            // text that fits at 35 ends at 30.
            textBrush.TextSize = 35;

            while (textBrush.MeasureText(text) > rectangleWidth)
            {
                textBrush.TextSize -= 5;
            }

            textBrush.TextSize = textBrush.TextSize - 5;
        }

        /// <summary>
        /// Formatting the font
        /// </summary>
        public static SKTypeface ToCharacterTypeFace(this string fontName)
        {
            IFontHelper fontHelper = DependencyService.Container.Resolve<IFontHelper>();

            // Only the part before the first '#' is used, and '.ttf' is added when it is missing,
            // so "Roboto#Bold" becomes "Roboto.ttf".
            string[] fonts = fontName.Split('#'); // Only first font
            string findFont = fonts.FirstOrDefault();

            if (!string.IsNullOrEmpty(findFont) && !findFont.EndsWith(FONT_FORMAT_TTF))
            {
                findFont += FONT_FORMAT_TTF;
            }

            SKTypeface skTypeface = fontHelper.GetSkiaTypefaceFromAssetFont(findFont);

            // No asset typeface was found, so the first family known to the default font manager
            // is used in bold.
            if (skTypeface == null)
            {
                SKFontManager skFontManager = SKFontManager.Default;
                skTypeface = skFontManager.MatchFamily(skFontManager.FontFamilies.FirstOrDefault(), SKFontStyle.Bold);
            }

            return skTypeface;
        }
    }
}
