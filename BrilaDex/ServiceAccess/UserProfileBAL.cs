/*
 * Posts user profile requests to the web service through ServiceAgent and returns the reply text,
 * or null when ServiceAgent returns an empty string; GetUserProfile also reports the device id and
 * operating system.
 */
using Plugin.DeviceInfo;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrilaDex.ServiceAccess
{
    class UserProfileBAL
    {
        /// <summary>
        /// Posts only the email to the RegisterExternal endpoint.
        /// </summary>
        public async static Task<string> SocialLoginPostMethod(string email)
        {
            string url = "api/Account/RegisterExternal";

            var keyValuePair = new[]
            {
                new KeyValuePair<string, string>("Email", email),
            };

            var response = await ServiceAgent.ExecutePostService(string.Empty, url, keyValuePair);

            if (!response.Equals(string.Empty))
            {
                return response;
            }

            return null;
        }

        public async static Task<string> GetUserProfile(string email)
        {
            // Device identifier from the DeviceInfo plugin, sent with the profile request.
            var deviceID = CrossDeviceInfo.Current.Id;

            // Stays empty on any platform other than Android and iOS, so DeviceOS is then posted
            // as an empty field.
            string deviceOs = "";

            if (CrossDeviceInfo.Current.Platform == Plugin.DeviceInfo.Abstractions.Platform.Android)
            {
                deviceOs = "Android";
            }
            else if (CrossDeviceInfo.Current.Platform == Plugin.DeviceInfo.Abstractions.Platform.iOS)
            {
                deviceOs = "iOS";
            }
            string url = "api/Account/GetUserProfilePost";

            var keyValuePair = new[]
            {
                new KeyValuePair<string, string>("Email", email),
                new KeyValuePair<string, string>("DeviceID", deviceID),
                 new KeyValuePair<string, string>("DeviceOS", deviceOs),
            };

            var response = await ServiceAgent.ExecutePostService(string.Empty, url, keyValuePair);

            if (!response.Equals(string.Empty))
            {
                return response;
            }

            return null;
        }

        /// <summary>
        /// Sends Email and Name as form fields; nothing else from the profile is posted.
        /// </summary>
        public async static Task<string> UpdateUserProfile(string email, string name)
        {
            string url = "api/Account/UpdateUserProfile";

            var keyValuePair = new[]
            {
                new KeyValuePair<string, string>("Email", email),
                new KeyValuePair<string, string>("Name", name),
            };

            var response = await ServiceAgent.ExecutePostService(string.Empty, url, keyValuePair);

            if (!response.Equals(string.Empty))
            {
                return response;
            }

            return null;
        }
    }
}
