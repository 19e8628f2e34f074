/*
 * Declares sharing text and a URL to a SocialService value, returning a bool.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Interfaces.Services
{
    public interface ISharingService
    {
        Task<bool> ShareData(SocialService service, string text, string url);
    }
}
