/*
 * Shows a titled alert with accept and cancel labels and returns a bool; isCashback is passed
 * through as a flag.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces
{
    public interface IDisplayAlert
    {
        Task<bool> ShowAlert(string title, string message, string accept, string cancel, bool isCashback);
    }
}
