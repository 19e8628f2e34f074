using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Dralevik.Mobile.WebClients
{
    /// <summary>
    /// Gives every request its own time limit and reports a request that runs past it as a
    /// TimeoutException (the execution strategies show the connection alert for it), not as the
    /// TaskCanceledException HttpClient throws.
    /// </summary>
    public class TimeoutHandler : DelegatingHandler
    {
        private readonly TimeSpan _timeout;

        /// <summary>
        /// The web clients pass their TIMEOUT constant, 30, in seconds.
        /// </summary>
        public TimeoutHandler(int timeoutSeconds)
            : this(timeoutSeconds, new HttpClientHandler())
        {
        }

        public TimeoutHandler(int timeoutSeconds, HttpMessageHandler innerHandler)
            : base(innerHandler)
        {
            if (timeoutSeconds <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(timeoutSeconds));
            }

            _timeout = TimeSpan.FromSeconds(timeoutSeconds);
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            using (var timeoutSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
            {
                timeoutSource.CancelAfter(_timeout);
                try
                {
                    return await base.SendAsync(request, timeoutSource.Token).ConfigureAwait(false);
                }
                catch (OperationCanceledException exception) when (!cancellationToken.IsCancellationRequested)
                {
                    throw new TimeoutException($"The request to {request.RequestUri} took longer than {_timeout.TotalSeconds} s.", exception);
                }
            }
        }
    }
}
