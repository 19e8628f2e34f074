/*
 * Declares one method that returns the application folder path as a string.
 */
namespace Dralevik.Mobile.Interfaces.Platform
{
    public interface IFileSystemProvider
    {
        string GetApplicationFolderPath();
    }
}
