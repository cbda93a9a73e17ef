/*
 * Holds Facebook OAuth settings as public static fields: an app name, client identifiers and
 * secrets for each platform, the requested scope, and the authorize, token and user-info
 * endpoints. It also holds the Android redirect URI and a permissions-delete endpoint.
 */
namespace BrilaDex.Helper
{
    public static class fbConst
    {
        //FB app
        public static string AppName = "Share Memories";
        public static string iOSClientId = "YOUR_FACEBOOK_APP_ID";
        public static string iOSClientSecret = "YOUR_FACEBOOK_APP_SECRET";



        public static string AndroidClientId = "YOUR-FACEBOOK-APP-ID";
        public static string AndroidClientSecret = "YOUR_FACEBOOK_APP_SECRET";

        public static string Scope = "email";
        public static string AuthorizeUrl = "https://www.facebook.com/dialog/oauth";
        public static string AccessTokenUrl = "https://graph.facebook.com/oauth/access_token";
        /// <summary>
        /// These are the profile fields requested from the Graph API user-info call.
        /// </summary>
        public static string UserInfoUrl = "https://graph.facebook.com/v2.7/me?fields=id,name,link,email,gender";

        public static string AndroidRedirectUrl = "fbYOUR-FACEBOOK-APP-ID://authorize";
        public static string AndroidDel = "https://graph.facebook.com/v2.7/me/permissions?method=delete";

    }
}
