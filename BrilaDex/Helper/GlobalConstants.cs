using System;

namespace BrilaDex.Helper
{
    /// <summary>
    /// Google OAuth settings for both platforms (the client ids are placeholders to fill per app),
    /// the values of the signed-in session, and the service's addresses.
    /// </summary>
    public static class GlobalConstants
    {
        //Google app
        public static string AppName = "Share Memories";
        public static string iOSClientId = "YOUR_IOS_CLIENT_ID.apps.googleusercontent.com";
        public static string AndroidClientId = "YOUR_ANDROID_CLIENT_ID.apps.googleusercontent.com";

        /// <summary>
        /// The redirect scheme is the reversed client id, so it must change together with the ids.
        /// </summary>
        public static string iOSRedirectUrl = "com.googleusercontent.apps.YOUR-IOS-CLIENT-ID:/oauth2redirect";
        public static string AndroidRedirectUrl = "com.googleusercontent.apps.YOUR-ANDROID-CLIENT-ID:/oauth2redirect";

        public static string Scope = "https://www.googleapis.com/auth/userinfo.email";
        public static string AuthorizeUrl = "https://accounts.google.com/o/oauth2/auth";
        public static string AccessTokenUrl = "https://www.googleapis.com/oauth2/v4/token";
        public static string UserInfoUrl = "https://www.googleapis.com/oauth2/v2/userinfo";

        // Session
        public static string Variable_Email = string.Empty;
        public static string Variable_Token = string.Empty;
        public static bool Variable_Password_Change = false;

        /// <summary>
        /// Set by a page that changed an event, so the event's details are loaded again.
        /// </summary>
        public static bool CanExecuteGetEventDetails = false;
        public static long SelectedGlobalAlbumID = 0;

        /// <summary>
        /// Set by the event menu's upload choice, so the event's details open the gallery.
        /// </summary>
        public static bool CanExecuteGallerySelection = false;

        /// <summary>
        /// The service's IPv4 and IPv6 addresses, from the settings BRILADEX_URL4 and BRILADEX_URL6.
        /// </summary>
        public static string ServiceURL4 = Environment.GetEnvironmentVariable("BRILADEX_URL4") ?? "http://203.0.113.10:6546/";
        public static string ServiceURL6 = Environment.GetEnvironmentVariable("BRILADEX_URL6") ?? "http://[2001:db8::c0b]:6546/";
    }
}
