/*
 * Shrinks encoded images so that their shorter side fits a pixel bound, then re-encodes the result
 * as JPEG at quality 80. The bound is a size in density-independent units multiplied by the
 * display density. Images already within the bound and data that cannot be decoded come back
 * unchanged. Exceptions are reported to analytics, and the input bytes are returned.
 */
using Android.Graphics;
using Dralevik.Mobile.Exceptions;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Services;
using System;
using System.IO;
using Application = Android.App.Application;

namespace Dralevik.Mobile.Droid.Platform
{
    /// <summary>
    /// Image processing service.
    /// </summary>
    public class ImageProcessingService : IImageProcessingService
    {
        /// <summary>
        /// Bound in density-independent units; SetSideMaxSize changes it for later calls.
        /// </summary>
        int sideMaxSize = 240;
        const float IMAGE_QUALITY = 0.8f;
        float scale;

        public ImageProcessingService()
        {
            // Falls back to a density of 3 when resources or display metrics are unavailable.
            scale = Application.Context.Resources?.DisplayMetrics?.Density ?? 3f;
        }

        public void SetSideMaxSize(int size)
        {
            sideMaxSize = size;
        }

        public byte[] ResizeImageBytes(byte[] bytes)
        {
            try
            {
                var maxSide = sideMaxSize * scale;

                var bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                if (bitmap != null)
                {
                    // This local scale shadows the density field. Taking the larger ratio puts the
                    // shorter side exactly on maxSide, and resizing happens only when both sides
                    // exceed it. Example: maxSide 720 (240×3) and a 2000×1000 image give ratios
                    // 0.36 and 0.72, so the result is 1440×720.
                    var scale = (float)Math.Max(maxSide / bitmap.Width, maxSide / bitmap.Height);

                    if (scale < 1)
                    {
                        var width = (float)Math.Floor(scale * bitmap.Width);
                        var height = (float)Math.Floor(scale * bitmap.Height);

                        var bitmapResized = Bitmap.CreateScaledBitmap(bitmap, (int)width, (int)height, false);
                        if (bitmapResized != null)
                        {
                            System.IO.MemoryStream ms = new System.IO.MemoryStream();
                            bitmapResized?.Compress(Bitmap.CompressFormat.Jpeg, (int)(IMAGE_QUALITY * 100), ms);

                            // compare if not same, otherwise wont work
                            if (bitmapResized != bitmap)
                            {
                                bitmapResized.Recycle();
                            }

                            // The native memory of both bitmaps is released once the JPEG is
                            // written; the resized one is skipped when CreateScaledBitmap returned
                            // the same object.
                            bitmap.Recycle();

                            bytes = ms.ToArray();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackException(new LogException(string.Format("Error: ResizeImageBytes(byte[] bytes), bytes length = {0}", bytes?.Length), ex));
            }

            return bytes;
        }
    }
}
