using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModels.GoogleAutocomplete;

namespace Dralevik.Mobile.Services.Google
{
    /// <summary>
    /// Address suggestions while the user types. A new search cancels the one still running, so
    /// only the latest text's suggestions come back.
    /// </summary>
    public class AddressAutocompleteService
    {
        private const int MIN_SEARCH_LENGTH = 3;
        private const string STATUS_OK = "OK";
        private const string DEFAULT_COUNTRY_CODE = "us";

        private readonly GoogleMapsApiService _googleMapsApiService;
        private readonly object _syncObject = new object();

        private CancellationTokenSource _searchCancellationTokenSource;

        public AddressAutocompleteService(GoogleMapsApiService googleMapsApiService)
        {
            _googleMapsApiService = googleMapsApiService;
        }

        /// <summary>
        /// Empty for text shorter than three characters, a failed or superseded search, or no
        /// match.
        /// </summary>
        public async Task<List<LocationPrediction>> GetAddressPredictionsAsync(string text)
        {
            CancellationTokenSource cancellationTokenSource;
            lock (_syncObject)
            {
                _searchCancellationTokenSource?.Cancel();
                _searchCancellationTokenSource = cancellationTokenSource = new CancellationTokenSource();
            }

            var input = text?.Trim();
            if (string.IsNullOrEmpty(input) || input.Length < MIN_SEARCH_LENGTH)
            {
                return new List<LocationPrediction>();
            }

            var response = await _googleMapsApiService.GetPlacePredictionsAsync(input, DEFAULT_COUNTRY_CODE, cancellationTokenSource.Token);
            if (cancellationTokenSource.IsCancellationRequested || response?.Status != STATUS_OK || response.Predictions == null)
            {
                return new List<LocationPrediction>();
            }

            return response.Predictions;
        }

        /// <summary>
        /// Fills an address from a chosen suggestion's terms, which run from the street to the
        /// country: "1 Main St", "Springfield", "IL", "USA".
        /// </summary>
        public AddressModel CreateAddressModel(LocationPrediction prediction)
        {
            var terms = prediction?.Terms?.Select(t => t.Value).ToList() ?? new List<string>();

            return new AddressModel
            {
                AddressLine1 = prediction?.StructuredFormatting?.MainText ?? terms.ElementAtOrDefault(0),
                City = terms.Count > 3 ? terms[terms.Count - 3] : null,
                State = terms.Count > 2 ? terms[terms.Count - 2] : null,
                Country = terms.Count > 1 ? terms[terms.Count - 1] : null
            };
        }
    }
}
