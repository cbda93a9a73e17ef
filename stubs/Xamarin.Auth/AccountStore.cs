// Stand-in for the Xamarin.Auth package: the device's account store, kept in memory for this process.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Auth
{
    public class AccountStore
    {
        static readonly Dictionary<(string ServiceId, string Username), Account> accounts =
            new Dictionary<(string ServiceId, string Username), Account>();

        AccountStore()
        {
        }

        public static AccountStore Create() => new AccountStore();

        public Task SaveAsync(Account account, string serviceId)
        {
            lock (accounts)
            {
                accounts[(serviceId, account.Username)] = account;
            }
            return Task.CompletedTask;
        }

        public void Delete(Account account, string serviceId)
        {
            lock (accounts)
            {
                accounts.Remove((serviceId, account.Username));
            }
        }
    }
}
