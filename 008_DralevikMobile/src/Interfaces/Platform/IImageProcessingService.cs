/*
 * Declares one synchronous method that maps an image byte array to another byte array.
 */
namespace Dralevik.Mobile.Interfaces.Platform
{
    public interface IImageProcessingService
    {
        byte[] ResizeImageBytes(byte[] bytes);
    }
}
