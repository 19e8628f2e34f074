/*
 * Shows a popup for a given bonus response.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Models.ResponseModel;

namespace Dralevik.Mobile.Interfaces
{
    public interface IBonusPopupStrategy
    {
        Task ShowPopupAsync(BonusResponseModel bonus);
    }
}
