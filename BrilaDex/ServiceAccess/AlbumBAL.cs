/*
 * Wraps each album and event endpoint of the web service in a static async method that returns the
 * raw reply text. Every method builds a relative path, then either posts form fields or appends
 * query values, and hands the request to ServiceAgent, which picks the base address and sends it.
 * An empty reply, which ServiceAgent gives on a general failure, becomes null. Any other text is
 * returned unchanged for the caller to parse, including ServiceAgent's timeout message or a server
 * error body.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrilaDex.ServiceAccess
{
    class AlbumBAL
    {
        /// <summary>
        /// Posts AlbumName and UserId to the shared add/update endpoint; the request differs from
        /// UpdateAlbum only by having no AlbumID field.
        /// </summary>
        public async static Task<string> AddAlbum(string albumName, string userId)
        {
            string url = "api/Album/AddUpdateAlbum";

            var keyValuePair = new[]
            {
                new KeyValuePair<string, string>("AlbumName", albumName),
                new KeyValuePair<string, string>("UserId", userId)
            };

            // The empty first argument becomes the bearer value, so the form goes out with an
            // empty token.
            var response = await ServiceAgent.ExecutePostService(string.Empty, url, keyValuePair);

            // Callers get null instead of an empty string when ServiceAgent reports a failure; the
            // Equals call relies on response being non-null.
            if (!response.Equals(string.Empty))
            {
                return response;
            }

            return null;
        }

        /// <summary>
        /// Same endpoint and fields as AddAlbum plus AlbumID, sent as its decimal text, e.g. 42
        /// becomes "42".
        /// </summary>
        public async static Task<string> UpdateAlbum(string albumName, string userId, long albumID)
        {
            string url = "api/Album/AddUpdateAlbum";

            var keyValuePair = new[]
            {
                new KeyValuePair<string, string>("AlbumName", albumName),
                new KeyValuePair<string, string>("UserId", userId),
                new KeyValuePair<string, string>("AlbumID", albumID.ToString())
            };

            var response = await ServiceAgent.ExecutePostService(string.Empty, url, keyValuePair);

            if (!response.Equals(string.Empty))
            {
                return response;
            }

            return null;
        }

        /// <summary>
        /// Albums are looked up by email rather than by user id, sent as a posted form field.
        /// </summary>
        public async static Task<string> GetUserAlbums(string email)
        {
            string url = "api/Album/GetUserAlbums";

            var keyValuePair = new[]
            {
                new KeyValuePair<string, string>("Email", email)
            };

            var response = await ServiceAgent.ExecutePostService(string.Empty, url, keyValuePair);

            if (!response.Equals(string.Empty))
            {
                return response;
            }

            return null;
        }

        public async static Task<string> GetUserAlbumByAlbumID(string albumID)
        {
            // The id is concatenated without escaping, so albumID "42" yields
            // api/Album/GetUserAlbumByID?albumID=42, and any reserved characters in it reach the
            // query as they are.
            string url = "api/Album/GetUserAlbumByID?albumID="+ albumID;

          
            var response = await ServiceAgent.ExecuteGetService(string.Empty, url);

            if (!response.Equals(string.Empty))
            {
                return response;
            }

            return null;
        }

        /// <summary>
        /// Overload that also sends the email with the album id; only the email is escaped.
        /// </summary>
        public async static Task<string> GetUserAlbumByAlbumID(string albumID,string email)
        {
            string url = "api/Album/GetUserAlbumByIDAndEmail?albumID=" + albumID+ "&email="+Uri.EscapeDataString(email ?? string.Empty);


            var response = await ServiceAgent.ExecuteGetService(string.Empty, url);

            if (!response.Equals(string.Empty))
            {
                return response;
            }

            return null;
        }

        /// <summary>
        /// Sends the album id to the DeleteEvent endpoint by GET, like the other query-string calls
        /// here.
        /// </summary>
        public async static Task<string> DeleteEvent(string albumID)
        {
            string url = "api/Album/DeleteEvent?albumID=" + albumID;


            var response = await ServiceAgent.ExecuteGetService(string.Empty, url);

            if (!response.Equals(string.Empty))
            {
                return response;
            }

            return null;
        }

        /// <summary>
        /// Both ids are appended unescaped as the albumID and userID query values.
        /// </summary>
        public async static Task<string> LeaveEvent(string albumID, string userID)
        {
            string url = "api/Album/LeaveEvent?albumID=" + albumID + "&userID="+ userID;


            var response = await ServiceAgent.ExecuteGetService(string.Empty, url);

            if (!response.Equals(string.Empty))
            {
                return response;
            }

            return null;
        }

        public async static Task<string> DeleteAlbumItem(string albumItemID)
        {
            string url = "api/Album/DeleteAlbumItem?albumItemID=" + albumItemID;


            var response = await ServiceAgent.ExecuteGetService(string.Empty, url);

            if (!response.Equals(string.Empty))
            {
                return response;
            }

            return null;
        }

        /// <summary>
        /// Sends the referral code, the event id and the email as form fields; the event id goes
        /// under the key EventID.
        /// </summary>
        public async static Task<string> AddUserToAlbum(string eventID, string referralCode,string email)
        {
            string url = "api/Album/AddUserToAlbum";

            var keyValuePair = new[]
            {
                new KeyValuePair<string, string>("ReferralCode", referralCode),
                new KeyValuePair<string, string>("EventID", eventID),
                new KeyValuePair<string, string>("Email", email)
            };

            var response = await ServiceAgent.ExecutePostService(string.Empty, url, keyValuePair);

            if (!response.Equals(string.Empty))
            {
                return response;
            }

            return null;
        }

        /// <summary>
        /// selectedIDs is passed through as a single DeletedIDs field, so it arrives in whatever
        /// list format the caller built.
        /// </summary>
        public async static Task<string> DeleteSelectedItems(string selectedIDs)
        {
            string url = "api/Album/DeleteAlbumSelectedItem";

            var keyValuePair = new[]
            {
                new KeyValuePair<string, string>("DeletedIDs", selectedIDs)
            };

            var response = await ServiceAgent.ExecutePostService(string.Empty, url, keyValuePair);

            if (!response.Equals(string.Empty))
            {
                return response;
            }

            return null;
        }

        /// <summary>
        /// Posts four form fields; updatedBy and userID are separate values and both are sent even
        /// when they are equal.
        /// </summary>
        public async static Task<string> SetAlbumCoverPhoto(string albumID, string albumItemID,string updatedBy, string userID)
        {
            string url = "api/Album/SetAlbumCoverPhoto";

            var keyValuePair = new[]
            {
                new KeyValuePair<string, string>("AlbumID", albumID),
                new KeyValuePair<string, string>("AlbumItemID", albumItemID),
                new KeyValuePair<string, string>("UpdatedBy", updatedBy),
                new KeyValuePair<string, string>("UserID", userID),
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
