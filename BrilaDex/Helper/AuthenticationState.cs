using Xamarin.Auth;

namespace BrilaDex.Helper
{
    /// <summary>
    /// Keeps the running OAuth sign-in so the platform side can reach it.
    /// </summary>
    public static class AuthenticationState
    {
        public static OAuth2Authenticator Authenticator;
    }
}
