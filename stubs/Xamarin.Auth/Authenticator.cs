// Stand-in for the Xamarin.Auth package: the authenticators and their Completed and Error events.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Auth
{
    public delegate Task<string> GetUsernameAsyncFunc(IDictionary<string, string> accountProperties);

    public abstract class Authenticator
    {
        public bool AllowCancel { get; set; } = true;

        public event EventHandler<AuthenticatorCompletedEventArgs> Completed;

        // Never raised here: the sign-in stand-in does not fail.
        public event EventHandler<AuthenticatorErrorEventArgs> Error;

        // account is null when the user cancelled.
        internal void OnCompleted(Account account) =>
            Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(account));
    }

    // The client's registration (id, secret, scope, addresses) is not needed by the sign-in
    // stand-in, which signs in the account its setting names.
    public class OAuth2Authenticator : Authenticator
    {
        public OAuth2Authenticator(string clientId, string clientSecret, string scope, Uri authorizeUrl,
            Uri redirectUrl, Uri accessTokenUrl, GetUsernameAsyncFunc getUsernameAsync, bool isUsingNativeUI)
        {
        }
    }

    public class AuthenticatorCompletedEventArgs : EventArgs
    {
        public AuthenticatorCompletedEventArgs(Account account)
        {
            Account = account;
        }

        public bool IsAuthenticated => Account != null;

        public Account Account { get; }
    }

    public class AuthenticatorErrorEventArgs : EventArgs
    {
        public AuthenticatorErrorEventArgs(Exception exception)
        {
            Exception = exception;
            Message = exception.Message;
        }

        public string Message { get; }

        public Exception Exception { get; }
    }
}
