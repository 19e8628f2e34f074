/*
 * Supplies the base review service with the market link to this app's store page.
 */
using Dralevik.Mobile.Services;

namespace Dralevik.Mobile.Droid.Platform
{
    public class StoreReviewService : BaseStoreReviewService
    {
        protected override string LinkToStore => "market://details?id=com.dralevik";
    }
}
