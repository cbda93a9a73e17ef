/*
 * Login screen that offers Google and Facebook sign-in through Xamarin.Auth OAuth2 and a
 * double-press back button to close the app. Each login button builds a fresh OAuth2Authenticator,
 * hooks its completion and error handlers and opens the platform login UI. On success the handler
 * fetches the provider's user-info JSON into a User and passes its email, name, gender and
 * picture, tagged with the provider name, to LoginHelper.GetLoginDetails behind a loading popup.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrilaDex.Helper;
using Xamarin.Auth;
using BrilaDex.Models;
using System.Net.Http;
using Newtonsoft.Json;
using BrilaDex.CustomControls;
using Xamarin.Auth.Presenters;
using BrilaDex.ViewModels;
using BrilaDex.Interfaces;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Extensions;

namespace BrilaDex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Last Google account saved to the store; a new Google login deletes it before saving the
        /// new one, so only one entry is kept under the app name.
        /// </summary>
        private Account account;
        private AccountStore store = AccountStore.Create();
        private LoginViewModel loginViewModel;
        public MainPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            loginViewModel = new LoginViewModel();
            BindingContext = loginViewModel;
            TapGestureRecognizer forgotpasswordtap = new TapGestureRecognizer();
            forgotpasswordtap.Tapped += OnForgetClicked;
            lblForgotPassword.GestureRecognizers.Add(forgotpasswordtap);
        }

        async void OnForgetClicked(object sender, EventArgs e)
        {
            // The trimmed text of the email field is handed to the reset page so the user does not
            // have to type it again.
            await Navigation.PushModalAsync(new PasswordResetPage(entEmailTxtStack.Text.Trim()));
        }

        /// <summary>
        /// Deadline for a second back press; starting at MinValue makes the first press always fall
        /// into the toast branch.
        /// </summary>
        DateTime onBack = DateTime.MinValue;

        /// <summary>
        /// Always returns true, so the default back navigation never runs. Example: a press at
        /// 10:00:00 sets the deadline to 10:00:02; a press at 10:00:01 is before it and closes the
        /// app, while one at 10:00:03 only shows the toast again.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            DateTime now = DateTime.Now;
            if (onBack > now)
            {
                var service = DependencyService.Get<IUtilityServices>();
                if (service != null)
                    service.CloseApplication();
            }
            else
            {
                ShareMemoryToast.LongMessage("Press back again to exist");
                onBack = now.AddSeconds(2);
            }
            return true;
        }

        protected void ButtonGoogle_Clicked(object sender, EventArgs e)
        {
            Google();
        }

        private void Google()
        {
            string clientId = null;
            string redirectUri = null;
            // Only iOS and Android get a client id and redirect URI; on any other platform both
            // stay null when the Uris are built below.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    clientId = GlobalConstants.iOSClientId;
                    redirectUri = GlobalConstants.iOSRedirectUrl;
                    break;
                case Device.Android:
                    clientId = GlobalConstants.AndroidClientId;
                    redirectUri = GlobalConstants.AndroidRedirectUrl;
                    break;
            }
            // No client secret is passed, the scope and endpoints come from GlobalConstants, no
            // username callback is given, and the final true selects the native login UI.
            var authenticator = new OAuth2Authenticator
            (
                        clientId,
                        null,
                        GlobalConstants.Scope,
                        new Uri(GlobalConstants.AuthorizeUrl),
                        new Uri(redirectUri),
                        new Uri(GlobalConstants.AccessTokenUrl),
                        null,
                        true

            );
            // Letting the user cancel means Completed can fire with IsAuthenticated false, which
            // OnAuthCompleted then ignores.
            authenticator.AllowCancel = true;

            authenticator.Completed += OnAuthCompleted;
            authenticator.Error += OnAuthError;

            // The authenticator is stored in AuthenticationState before the presenter starts, so
            // it is already set by the time the login UI is shown.
            AuthenticationState.Authenticator = authenticator;
            var presenter = new OAuthLoginPresenter();
            presenter.Login(authenticator);

        }

        async void OnAuthCompleted(object sender, AuthenticatorCompletedEventArgs e)
        {
            OAuth2Authenticator authenticator = sender as OAuth2Authenticator;
            try
            {
                if (authenticator != null)
                {
                    // Each login creates a new authenticator, so the handlers are detached after
                    // one use.
                    authenticator.Completed -= OnAuthCompleted;
                    authenticator.Error -= OnAuthError;
                }
                User user = null;
                if (e.IsAuthenticated)
                {
                    // The user-info request is signed with the account returned by the provider.
                    var request = new OAuth2Request("GET", new Uri(GlobalConstants.UserInfoUrl), null, e.Account);
                    var response = await request.GetResponseAsync();
                    if (response != null)
                    {
                        string userJson = await response.GetResponseTextAsync();
                        user = JsonConvert.DeserializeObject<User>(userJson);
                    }

                    // If the user-info response is null, user stays null and reading user.Email
                    // throws, which the catch below handles.
                    if (account != null)
                    {
                        store.Delete(account, GlobalConstants.AppName);
                    }
                    await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage());
                    LoginHelper.GetLoginDetails(user.Email, "Google", user.Name, user.Gender, user.Picture);
                    await PopupNavigation.PopAllAsync();

                    // The new account is saved only after the login details have been sent and the
                    // popups closed.
                    await store.SaveAsync(account = e.Account, GlobalConstants.AppName);

                }
            }
            catch (Exception ex)
            {
                // Any failure in the flow closes the popups so the loading screen is not left
                // open, and is shown to the user.
                await PopupNavigation.PopAllAsync();
                ShareMemoryToast.ShortMessage(ex.Message);
            }
        }

        /// <summary>
        /// Only detaches the handlers; the user sees no message.
        /// </summary>
        void OnAuthError(object sender, AuthenticatorErrorEventArgs e)
        {
            OAuth2Authenticator authenticator = sender as OAuth2Authenticator;
            if (authenticator != null)
            {
                authenticator.Completed -= OnAuthCompleted;
                authenticator.Error -= OnAuthError;
            }
        }


        #region FacebookLogin


        private void BtnFacebookLogin_Clicked(object sender, EventArgs e)
        {
            var authenticator = new OAuth2Authenticator
            (
            fbConst.AndroidClientId,
                                fbConst.AndroidClientSecret,
                                fbConst.Scope,
                                new Uri(fbConst.AuthorizeUrl),
                                new Uri(fbConst.AndroidRedirectUrl),
                                new Uri(fbConst.AccessTokenUrl),
                                null,
                                true
            );
            authenticator.AllowCancel = true;

            authenticator.Completed += FOnAuthCompleted;
            authenticator.Error += OnAuthError;

            AuthenticationState.Authenticator = authenticator;

            var presenter = new OAuthLoginPresenter();
            presenter.Login(authenticator);

        }

        /// <summary>
        /// Not wrapped in try/catch, so failed requests here are not turned into a toast.
        /// </summary>
        async void FOnAuthCompleted(object sender, AuthenticatorCompletedEventArgs e)
        {
            User user = null;

            if (e.IsAuthenticated)
            {
                var request = new OAuth2Request("GET", new Uri(fbConst.UserInfoUrl), null, e.Account);
                var response = await request.GetResponseAsync();
                if (response != null)
                {
                    string userJson = await response.GetResponseTextAsync();
                    user = JsonConvert.DeserializeObject<User>(userJson);
                }

                // When the serialized account holds an access token, a GET is sent to the
                // fbConst.AndroidDel endpoint with that account and its response text is read
                // before the user check.
                var accountString = request.Account.Serialize();
                if (accountString.Contains("access_token="))
                {
                    var removestr = accountString.Replace("_username_=&access_token=", "");

                    removestr.Remove(removestr.IndexOf("&expires_in="));

                    var logoutrequest = new OAuth2Request("GET", new Uri(fbConst.AndroidDel), null, e.Account);
                    var logoutresponse = await logoutrequest.GetResponseAsync();
                    if (logoutresponse != null)
                    {
                        string userJson = await logoutresponse.GetResponseTextAsync();
                    }
                }

                // Login proceeds only if the profile came back with an email; otherwise the user
                // is asked to try again.
                if (user != null && !string.IsNullOrEmpty(user.Email))
                {
                    getuserdetails(user);
                }
                else
                {
                    ShareMemoryToast.ShortMessage("Please try again");
                }


            }
        }

        /// <summary>
        /// Shows the loading popup, calls GetLoginDetails with the provider set to Facebook, then
        /// pops every popup.
        /// </summary>
        async void getuserdetails(User user)
        {
            await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage());
            LoginHelper.GetLoginDetails(user.Email, "Facebook", user.Name, user.Gender, user.Picture);
            await PopupNavigation.PopAllAsync();
        }
        #endregion
    }
}
