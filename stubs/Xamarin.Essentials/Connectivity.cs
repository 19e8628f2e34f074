// Stand-in for Xamarin.Essentials: network access read from the host's network interfaces: an interface
// other than loopback that is up counts as internet access, loopback alone as local access.
using System.Linq;
using System.Net.NetworkInformation;

namespace Xamarin.Essentials
{
    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess
        {
            get
            {
                NetworkInterface[] upInterfaces = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(networkInterface => networkInterface.OperationalStatus == OperationalStatus.Up)
                    .ToArray();

                if (upInterfaces.Any(networkInterface => networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback))
                {
                    return NetworkAccess.Internet;
                }

                return upInterfaces.Length > 0 ? NetworkAccess.Local : NetworkAccess.None;
            }
        }
    }

    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Local = 2,
        ConstrainedInternet = 3,
        Internet = 4
    }
}
