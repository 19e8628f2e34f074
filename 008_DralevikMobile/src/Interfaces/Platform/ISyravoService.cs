/*
 * Declares opening the chat page with optional name, email and phone, plus asynchronous logout.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces.Platform
{
    public interface ISyravoService
    {
        Task OpenChatPageAsync(string name = null, string email = null, string phoneNumber = null);

        Task LogoutAsync();
    }
}
