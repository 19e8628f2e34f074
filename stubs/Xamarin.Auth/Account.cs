// Stand-in for Xamarin.Auth: a signed-in account, its user name and the properties the sign-in gave.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Auth
{
    public class Account
    {
        public Account(string username, IDictionary<string, string> properties)
        {
            Username = username;
            Properties = properties == null
                ? new Dictionary<string, string>()
                : new Dictionary<string, string>(properties);
        }

        public string Username { get; set; }

        public Dictionary<string, string> Properties { get; }

        public string Serialize()
        {
            IEnumerable<string> parts = new[] { "__username__=" + Uri.EscapeDataString(Username ?? string.Empty) }
                .Concat(Properties.Select(pair => Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value ?? string.Empty)));
            return string.Join("&", parts);
        }
    }
}
