/*
 * Stores and reads raw image bytes by name, and can clear them all.
 */
namespace Dralevik.Mobile.Interfaces
{
    public interface IImageMemoryCacheService
    {
        byte[] GetImageBytes(string imageName);

        void SetImageBytes(string imageName, byte[] bytes);

        void ClearCache();
    }
}
