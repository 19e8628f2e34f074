// Stand-in for Xamarin.GooglePlayServices.Base/Basement: Play services are the stand-ins, so they
// are available; OAuth scopes.
using Android.Content;

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        /// <summary>
        /// Always Success in this stub, while the real check reports the state of Play services on
        /// the device.
        /// </summary>
        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;
    }
}

namespace Android.Gms.Common.Apis
{
    public sealed class Scope : Java.Lang.Object
    {
        public Scope(string scopeUri)
        {
            ScopeUri = scopeUri;
        }

        public string ScopeUri { get; }

        public override string ToString() => ScopeUri;
    }

    public class ApiException : Java.Lang.Exception
    {
        public ApiException(int statusCode, string message) : base(statusCode + ": " + message)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; }
    }
}
