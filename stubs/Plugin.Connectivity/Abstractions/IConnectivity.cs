// Stand-in for the Xamarin Connectivity plugin (Plugin.Connectivity): the connectivity interface.
using System.Threading.Tasks;

namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }

        Task<bool> IsReachable(string host, int msTimeout = 5000);
    }
}
