// Stand-in for the Xamarin.Auth package: the presenter that opens the sign-in page. Here the
// sign-in service stand-in answers, and Completed comes back later on the caller's context, as
// after a browser round-trip.
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Auth.Presenters
{
    public class OAuthLoginPresenter
    {
        public void Login(Authenticator authenticator)
        {
            var context = SynchronizationContext.Current;

            void SignIn() => authenticator.OnCompleted(SignInService.SignIn());

            if (context != null)
            {
                context.Post(_ => SignIn(), null);
            }
            else
            {
                Task.Run(SignIn);
            }
        }
    }
}
