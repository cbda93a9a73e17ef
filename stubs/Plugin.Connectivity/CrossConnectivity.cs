// Stand-in for the Xamarin Connectivity plugin (Plugin.Connectivity): answers from this machine's
// network interfaces and a TCP connect.
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new ConnectivityImplementation();
    }

    class ConnectivityImplementation : IConnectivity
    {
        // A network interface other than loopback is up.
        public bool IsConnected => NetworkInterface.GetAllNetworkInterfaces().Any(network =>
            network.NetworkInterfaceType != NetworkInterfaceType.Loopback
            && network.OperationalStatus == OperationalStatus.Up);

        // host is a host name, or an address such as http://127.0.0.1:6546/ (its host and port);
        // true when a TCP connect to it succeeds within msTimeout.
        public async Task<bool> IsReachable(string host, int msTimeout = 5000)
        {
            var port = 80;
            if (host.Contains("://"))
            {
                var uri = new Uri(host);
                host = uri.DnsSafeHost;
                if (uri.Port > 0)
                {
                    port = uri.Port;
                }
            }

            try
            {
                using (var client = IPAddress.TryParse(host, out var address)
                    ? new TcpClient(address.AddressFamily)
                    : new TcpClient())
                {
                    var connect = client.ConnectAsync(host, port);
                    if (await Task.WhenAny(connect, Task.Delay(msTimeout)) != connect)
                    {
                        return false;
                    }
                    await connect;
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
