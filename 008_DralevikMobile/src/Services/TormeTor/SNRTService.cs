using System;
using System.Threading;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModels.Tags;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Services.TormeTor
{
    /// <summary>
    /// One in-app checkout lookup for one product page: Launch asks the scraper for the product,
    /// and the outcome completes the completion source handed in, exactly once. Cancel completes
    /// it with Canceled, and a result arriving after that is dropped.
    /// </summary>
    public class SNRTService
    {
        /// <summary>
        /// The outcome of a lookup; TagDataModel is set only with Success.
        /// </summary>
        public class ResultModel
        {
            public NRTStatus Status { get; set; }

            public TagDataModel TagDataModel { get; set; }
        }

        private readonly TaskCompletionSource<ResultModel> _resultCompletionSource;
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        private int _isLaunched;

        private TormeTorAPIService TormeTorAPIService => DependencyService.Container.Resolve<TormeTorAPIService>();

        public SNRTService(string webPageUrl, TaskCompletionSource<ResultModel> resultCompletionSource)
        {
            WebPageUrl = webPageUrl;
            _resultCompletionSource = resultCompletionSource;
        }

        public string WebPageUrl { get; }

        /// <summary>
        /// Starts the lookup in the background; a second call does nothing.
        /// </summary>
        public void Launch()
        {
            if (Interlocked.Exchange(ref _isLaunched, 1) == 1)
            {
                return;
            }

            Task.Run(ProceedAsync);
        }

        public void Cancel()
        {
            _cancellationTokenSource.Cancel();
            _resultCompletionSource?.TrySetResult(new ResultModel { Status = NRTStatus.Canceled });
        }

        /// <summary>
        /// Asks the checkout server whether it can buy from the store of this url.
        /// </summary>
        public async Task<bool> IsSupportedByTormeTorAsync(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            try
            {
                var response = await TormeTorAPIService.IsSupportedByTormeTorAsync(Uri.EscapeDataString(url));
                return response != null && response.Success && response.Data?.IsValid == true;
            }
            catch (Exception e)
            {
                AnalyticsService.TrackException(e, nameof(IsSupportedByTormeTorAsync), null);
                return false;
            }
        }

        private async Task ProceedAsync()
        {
            ResultModel result;
            try
            {
                var response = await TormeTorAPIService.GetTagDetailsByUrlAsync(WebPageUrl);
                result = CreateResult(response);
            }
            catch (Exception e)
            {
                AnalyticsService.TrackException(e, nameof(SNRTService), null);
                result = new ResultModel { Status = NRTStatus.NotSaved };
            }

            if (!_cancellationTokenSource.IsCancellationRequested)
            {
                _resultCompletionSource?.TrySetResult(result);
            }
        }

        /// <summary>
        /// A valid reply with scraped product data is a success. A store the scraper refuses is
        /// StoreNotSupported, a lost or slow connection Timeout, anything else NotSaved.
        /// </summary>
        private ResultModel CreateResult(DataResponseWrapper<GetTagDetailsByUrlResponseModel> response)
        {
            var entity = response?.Data?.ProductScrappingEntityModel;
            if (response != null &&
                response.Success &&
                response.Data.IsValid &&
                entity != null &&
                entity.Status == ProductScrappingEntityModel.ProductScrappingStatus.Success &&
                entity.ShippingRates != null &&
                entity.ProductScrappingModel?.TagModel?.Price != null &&
                entity.ProductScrappingModel.TagModel.OriginalPrice != null &&
                entity.ProductScrappingModel.TagModel.Properties != null)
            {
                return new ResultModel
                {
                    Status = NRTStatus.Success,
                    TagDataModel = new TagDataModel(entity, WebPageUrl)
                };
            }

            switch (response?.ErrorType)
            {
                case ResponseErrorType.TormeTorStoreError:
                    return new ResultModel { Status = NRTStatus.StoreNotSupported };
                case ResponseErrorType.TimeoutException:
                case ResponseErrorType.ConnectFailure:
                    return new ResultModel { Status = NRTStatus.Timeout };
                default:
                    return new ResultModel { Status = NRTStatus.NotSaved };
            }
        }
    }
}
