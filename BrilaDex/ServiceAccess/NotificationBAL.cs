/*
 * Fetches and deletes a user's notifications through GET requests, with the user id appended
 * unescaped to the query, and returns the reply text, or null when ServiceAgent returns an empty
 * string.
 */
using System;
using System.Threading.Tasks;

namespace BrilaDex.ServiceAccess
{
    class NotificationBAL
    {
        public async static Task<string> GetUserNotifications(string userID)
        {
            string url = "api/Notifications/GetUserNotifications?userID=" + userID;
            
            var response = await ServiceAgent.ExecuteGetService(string.Empty, url);

            if (!response.Equals(string.Empty))
            {
                return response;
            }

            return null;
        }

        public async static Task<string> DeleteUserNotifications(string userID)
        {
            // Deletion also goes through GET, e.g. userID 7 gives
            // api/Notifications/DeleteUserNotifications?userID=7.
            string url = "api/Notifications/DeleteUserNotifications?userID=" + userID;

            var response = await ServiceAgent.ExecuteGetService(string.Empty, url);
            
            if (!response.Equals(string.Empty))
            {
                return response;
            }

            return null;
        }
    }
}
