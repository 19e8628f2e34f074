/*
 * Returns the size of an image identified by its file name.
 */
using Xamarin.Forms;

namespace Dralevik.Mobile.Interfaces.Controls
{
    public interface IImageSizeHelper
    {
        Size GetImageSize(string fileName);
    }
}
