// Stand-in for the Google/Facebook sign-in service: signs in the account named by the SIGNIN_ACCOUNT
// setting ("email;Name;gender", name and gender optional), issues its tokens and answers requests
// made with them.
using System;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace Xamarin.Auth
{
    static class SignInService
    {
        const int TokenLifetimeSeconds = 3600;

        // access token -> the signed-in account's profile JSON
        static readonly ConcurrentDictionary<string, string> profiles = new ConcurrentDictionary<string, string>();

        // The account the user signs in with, or null when no account is set (the user cancels).
        public static Account SignIn()
        {
            var setting = Environment.GetEnvironmentVariable("SIGNIN_ACCOUNT");
            if (string.IsNullOrWhiteSpace(setting))
            {
                return null;
            }

            var parts = setting.Split(';');
            var email = parts[0].Trim();
            var name = parts.Length > 1 && parts[1].Trim().Length > 0 ? parts[1].Trim() : email.Split('@')[0];
            var gender = parts.Length > 2 && parts[2].Trim().Length > 0 ? parts[2].Trim() : null;
            var profile = JsonConvert.SerializeObject(new
            {
                id = IdOf(email),
                name,
                email,
                gender,
                picture = (string)null
            });

            var token = NewToken();
            profiles[token] = profile;

            var account = new Account();
            account.Properties["access_token"] = token;
            account.Properties["token_type"] = "bearer";
            account.Properties["expires_in"] = TokenLifetimeSeconds.ToString();
            return account;
        }

        // The reply to a GET of url made with account's token.
        public static string Answer(Uri url, Account account)
        {
            string token = null;
            if (account == null || !account.Properties.TryGetValue("access_token", out token)
                || token == null || !profiles.TryGetValue(token, out var profile))
            {
                return "{\"error\":\"invalid token\"}";
            }

            if (url.AbsolutePath.Contains("/permissions"))
            {
                profiles.TryRemove(token, out _);
                return "{\"success\":true}";
            }
            return profile;
        }

        // A stable numeric id for the email, as the services give.
        static string IdOf(string email)
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(email.ToLowerInvariant()));
                return (BitConverter.ToUInt64(hash, 0) & long.MaxValue).ToString();
            }
        }

        static string NewToken()
        {
            var bytes = new byte[32];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            return BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant();
        }
    }
}
