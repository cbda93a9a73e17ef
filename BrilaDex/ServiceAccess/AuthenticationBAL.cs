/*
 * Sends account requests to the web service: checking and creating accounts, logging in external
 * users, fetching a token and starting password recovery. Each method builds form fields and posts
 * them through ServiceAgent, then returns the reply text, or null when ServiceAgent gives back an
 * empty string. GetToken and SignUpUser add the same fixed suffix to the password before sending
 * it. A password registered through SignUpUser therefore only matches a token request made through
 * GetToken.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrilaDex.ServiceAccess
{
    class AuthenticationBAL
    {
        /// <summary>
        /// Appended to every password sent by GetToken and SignUpUser; changing it changes the
        /// password the service receives for all existing accounts.
        /// </summary>
        static string passwordExtraText = "PASSWORD_SUFFIX_PLACEHOLDER";
        public async static Task<string> RegisterAndLoginExternalUser(string email, string provider, string name, string photoPath, string gender)
        {
            string url = "api/Account/RegisterAndLoginExternalUser";

            var keyValuePair = new[]
            {
                new KeyValuePair<string, string>("Email", email),
                new KeyValuePair<string, string>("LoginProvider", provider),
                new KeyValuePair<string, string>("Name", name),
                new KeyValuePair<string, string>("Gender", gender),
                new KeyValuePair<string, string>("PhotoPath", photoPath),

            };

            var response = await ServiceAgent.ExecutePostService(string.Empty, url, keyValuePair);

            if (!response.Equals(string.Empty))
            {
                return response;
            }

            return null;
        }

        public async static Task<string> GetToken(string userName, string password)
        {
            // The leading slash makes this path resolve from the root of the base address,
            // dropping any path that address has, whereas the api/ paths are appended to it.
            string token = "/Token";

            password = password + passwordExtraText;

            // These are the standard OAuth2 password-grant form fields, with keys in lower case as
            // that grant expects.
            var keyValuePair = new[]
            {
                new KeyValuePair<string, string>("grant_type", "password"),
                new KeyValuePair<string, string>("username", userName),
                new KeyValuePair<string, string>("password", password),
            };

            // Uses the overload without a token argument, so no Authorization header is set and
            // the default client timeout applies.
            var response = await ServiceAgent.ExecutePostService(token, keyValuePair);

            if (!response.Equals(string.Empty))
            {
                return response;
            }

            return null;
        }

        public async static Task<string> CheckUserAccount(string email, string provider)
        {
            string url = "api/Account/CheckUserAccount";

            var keyValuePair = new[]
            {
                new KeyValuePair<string, string>("Email", email),
                new KeyValuePair<string, string>("LoginProvider", provider),
            };

            var response = await ServiceAgent.ExecutePostService(string.Empty, url, keyValuePair);

            if (!response.Equals(string.Empty))
            {
                return response;
            }

            return null;
        }

        public async static Task<string> SignUpUser(string email, string password)
        {
            string url = "api/Account/AddUserProfile";

            // ConfirmPassword receives the same suffixed value, so the two fields always match.
            password = password + passwordExtraText;
            var keyValuePair = new[]
            {
                new KeyValuePair<string, string>("Email", email),
                new KeyValuePair<string, string>("Password", password),
                new KeyValuePair<string, string>("ConfirmPassword", password),

            };

            var response = await ServiceAgent.ExecutePostService(url, keyValuePair);

            if (!response.Equals(string.Empty))
            {
                return response;
            }

            return null;
        }

        public async static Task<string> ForgotPassword(string email)
        {
            string url = "api/Account/ForgotUserPassword";

            var keyValuePair = new[]
            {
                new KeyValuePair<string, string>("Email", email),

            };

            // The email is sent unchanged; no password suffix applies here.
            var response = await ServiceAgent.ExecutePostService(url, keyValuePair);

            if (!response.Equals(string.Empty))
            {
                return response;
            }

            return null;
        }
    }
}
