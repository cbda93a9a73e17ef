// Stand-in for the Xamarin.Essentials package (its netstandard build throws here): network access
// from this machine's network interfaces.
using System.Linq;
using System.Net.NetworkInformation;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown,
        None,
        Local,
        ConstrainedInternet,
        Internet
    }

    public static class Connectivity
    {
        // Internet when a network interface other than loopback is up.
        public static NetworkAccess NetworkAccess =>
            NetworkInterface.GetAllNetworkInterfaces().Any(network =>
                network.NetworkInterfaceType != NetworkInterfaceType.Loopback
                && network.OperationalStatus == OperationalStatus.Up)
                ? NetworkAccess.Internet
                : NetworkAccess.None;
    }
}
