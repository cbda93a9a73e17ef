// Stand-in for the Xamarin.Auth package: an account the sign-in gave, its username and token properties.
using System;
using System.Collections.Generic;
using System.Text;

namespace Xamarin.Auth
{
    public class Account
    {
        public string Username { get; set; } = "";

        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();

        // __username__=<username> followed by &key=value for each property, all url-escaped.
        public string Serialize()
        {
            var text = new StringBuilder("__username__=").Append(Uri.EscapeDataString(Username ?? ""));
            foreach (var property in Properties)
            {
                text.Append('&').Append(Uri.EscapeDataString(property.Key))
                    .Append('=').Append(Uri.EscapeDataString(property.Value ?? ""));
            }
            return text.ToString();
        }
    }
}
