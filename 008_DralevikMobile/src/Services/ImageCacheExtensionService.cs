/*
 * Inherits all behaviour from ImageCacheService, adding no members.
 */
using Dralevik.Mobile.Interfaces;

namespace Dralevik.Mobile.Services
{
    public class ImageCacheExtensionService: ImageCacheService
    {
        
    }
}
