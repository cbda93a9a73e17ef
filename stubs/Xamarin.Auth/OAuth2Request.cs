// Stand-in for the Xamarin.Auth package: a request made with a signed-in account's token, answered
// by the sign-in service stand-in (SignInService).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Auth
{
    public class OAuth2Request
    {
        readonly string method;
        readonly Uri url;

        /// <summary>
        /// The parameters are dropped here, whereas the package sends them with the request.
        /// </summary>
        public OAuth2Request(string method, Uri url, IDictionary<string, string> parameters, Account account)
        {
            this.method = method;
            this.url = url;
            Account = account;
        }

        public Account Account { get; set; }

        public Task<Response> GetResponseAsync()
        {
            // The package also sends other methods, such as POST, but here they throw.
            if (!string.Equals(method, "GET", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("The sign-in service answers GET requests only.");
            }
            return Task.Run(() => new Response(SignInService.Answer(url, Account)));
        }
    }

    public class Response
    {
        readonly string text;

        internal Response(string text)
        {
            this.text = text;
        }

        public Task<string> GetResponseTextAsync() => Task.FromResult(text);
    }
}
