/*
 * Reads an image file's pixel dimensions by decoding the whole file into a bitmap. A missing file,
 * undecodable data or any exception gives Size.Zero.
 */
using System.IO;
using Android.Graphics;
using Dralevik.Mobile.Interfaces.Controls;
using Xamarin.Forms;

namespace Dralevik.Mobile.Droid.Platform
{
    public class ImageSizeHelper : IImageSizeHelper
    {
        public Size GetImageSize(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    var file = File.ReadAllBytes(fileName);
                    var bitmap = BitmapFactory.DecodeByteArray(file, 0, file.Length);

                    // DecodeByteArray returns null when the bytes are not an image it can decode.
                    return bitmap != null ? new Size(bitmap.Width, bitmap.Height) : Size.Zero;
                }

                return Size.Zero;
            }
            catch
            {
                return Size.Zero;
            }
        }
    }
}
