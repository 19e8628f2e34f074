// Stand-in for Xamarin.Essentials: there is no share sheet here; each request is recorded in Requests.
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Share
    {
        private static readonly List<ShareTextRequest> AskedRequests = new List<ShareTextRequest>();

        public static IReadOnlyList<ShareTextRequest> Requests
        {
            get
            {
                lock (AskedRequests)
                {
                    return AskedRequests.ToArray();
                }
            }
        }

        public static Task RequestAsync(ShareTextRequest request)
        {
            // A null request throws NullReferenceException here, where Xamarin.Essentials throws
            // ArgumentNullException first.
            if (string.IsNullOrEmpty(request.Text) && string.IsNullOrEmpty(request.Uri))
            {
                throw new System.ArgumentException("Both the text and the uri are empty.", nameof(request));
            }

            lock (AskedRequests)
            {
                AskedRequests.Add(request);
            }

            return Task.CompletedTask;
        }
    }

    public class ShareTextRequest
    {
        public string Title { get; set; }

        public string Text { get; set; }

        public string Uri { get; set; }

        public Rectangle PresentationSourceBounds { get; set; } = Rectangle.Empty;
    }
}
