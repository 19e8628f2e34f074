/*
 * Loads a font from the app's assets into a SkiaSharp typeface, or returns null if opening or
 * reading the asset throws.
 */
using Dralevik.Mobile.Interfaces;
using SkiaSharp;
using System;
using System.IO;

namespace Dralevik.Mobile.Droid.Platform
{
    public class FontHelper : IFontHelper
    {
        public SKTypeface GetSkiaTypefaceFromAssetFont(string fontName)
        {
            try
            {
                SKTypeface result;
                using (var fontStream = Android.App.Application.Context.Assets.Open(fontName))
                {
                    // The asset stream is copied into memory and rewound to position 0, so the
                    // typeface reads the whole font from the start.
                    MemoryStream memoryStream = new MemoryStream();
                    fontStream.CopyTo(memoryStream);
                    memoryStream.Flush();
                    memoryStream.Position = 0;
                    result = SKTypeface.FromStream(memoryStream);
                }

                return result;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
    }
}
