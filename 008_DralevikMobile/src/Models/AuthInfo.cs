/*
 * Bundles a client id, consumer secret and callback URI into an immutable value: each is set once
 * by the constructor and has only a getter.
 */
namespace Dralevik.Mobile.Models
{
    public class AuthInfo
    {
        public AuthInfo(string clientId, string consumerSecret, string callbackUri)
        {
            ClientId = clientId;
            ConsumerSecret = consumerSecret;
            CallbackUri = callbackUri;
        }

        public string ClientId { get; }
        public string ConsumerSecret { get; }
        public string CallbackUri { get; }
    }
}
