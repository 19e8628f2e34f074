/*
 * Extends the RetailerEntity repository with an asynchronous check by retailer domain that returns
 * a bool.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Storage.Models;

namespace Dralevik.Mobile.Storage.Interfaces
{
    public interface IRetailersRepository
        : IRepositoryAsync<RetailerEntity>
    {
        Task<bool> HasRetailerPredictAsync(string retailerDomain);
    }
}
