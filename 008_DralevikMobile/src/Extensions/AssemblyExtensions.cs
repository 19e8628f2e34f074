/*
 * Reads an embedded manifest resource as text; when the resource cannot be opened or read, it
 * reports the exception to analytics and returns an empty string.
 */
using Dralevik.Mobile.Services;
using System;
using System.Threading.Tasks;

namespace Dralevik.Mobile.Extensions
{
    public static class AssemblyExtensions
    {
        public static async Task<string> ReadTextFileFromAssemblyAsync(this System.Reflection.Assembly assembly, string fileName)
        {
            string text = string.Empty;

            try
            {
                // fileName must be the full manifest resource name. A name that is not found gives
                // a null stream, so the StreamReader constructor throws and the catch handles it.
                using (var stream = assembly.GetManifestResourceStream(fileName))
                using (var sr = new System.IO.StreamReader(stream))
                {
                    text = await sr.ReadToEndAsync();
                }
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackException(ex, nameof(ReadTextFileFromAssemblyAsync));
            }

            return text;
        }
    }
}
