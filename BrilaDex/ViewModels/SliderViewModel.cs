/*
 * Backs the start screen: one command opens the main page and another starts a Facebook OAuth2
 * login through Xamarin.Auth. When the Facebook flow completes, FOnAuthCompleted loads the profile
 * with the granted account and sends a request to a further Facebook URL. It then passes the
 * profile to LoginHelper if the profile has an email. OnAuthCompleted handles a completion for the
 * "Google" provider in a similar way and keeps the last account in the app's AccountStore.
 * OnAuthError detaches the handlers from the authenticator that failed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using BrilaDex.Models;
using BrilaDex.Helper;
using Xamarin.Auth;
using Xamarin.Forms;
using BrilaDex.ServiceAccess;
using Newtonsoft.Json;
using Xamarin.Essentials;
using BrilaDex.CustomControls;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Plugin.Connectivity;
using Plugin.DownloadManager.Abstractions;

namespace BrilaDex.ViewModels
{
    public class SliderViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public Command LoginCommand { get; }
        public Command FacebookLoginCommand { get; }
        public SliderViewModel()
        {

            LoginCommand = new Command(async () => await ProcessLogin());
            FacebookLoginCommand = new Command(async () => await ProcessFacebookLogin());
        }
        private async Task ProcessLogin()
        {
            // Pushes MainPage modally, over the current page.
            await Xamarin.Forms.Application.Current.MainPage.Navigation.PushModalAsync(new MainPage());
        }
        // facebook login
        private async Task ProcessFacebookLogin()
        {
            // Client id, secret, scope and the authorize, redirect and token URLs all come from
            // fbConst; the trailing true asks for the native UI presenter.
            var authenticator = new OAuth2Authenticator
           (
               fbConst.AndroidClientId,
               fbConst.AndroidClientSecret,
               fbConst.Scope,
               new Uri(fbConst.AuthorizeUrl),
               new Uri(fbConst.AndroidRedirectUrl),
               new Uri(fbConst.AccessTokenUrl),
               null, true);

            // A cancelled login completes unauthenticated, and FOnAuthCompleted then does nothing.
            authenticator.AllowCancel = true;
            authenticator.Completed += FOnAuthCompleted;
            authenticator.Error += OnAuthError;
            // Stored in AuthenticationState before the presenter opens, so it is already set when
            // the login begins.
            AuthenticationState.Authenticator = authenticator;
            var presenter = new Xamarin.Auth.Presenters.OAuthLoginPresenter();
            presenter.Login(authenticator);
        }
        // Get Fb User Details OnAuthCompleted method
        private async void FOnAuthCompleted(object sender, AuthenticatorCompletedEventArgs e)
        {
            User user = null;
            if (e.IsAuthenticated)
            {
                // Signed with the account just granted, so the profile URL is fetched with its
                // token.
                var request = new OAuth2Request("GET", new Uri(fbConst.UserInfoUrl), null, e.Account);
                var response = await request.GetResponseAsync();
                if (response != null)
                {
                    string userJson = await response.GetResponseTextAsync();
                    user = JsonConvert.DeserializeObject<User>(userJson);
                }
                // The serialized account is query-style text; the token is cut out from between
                // the access_token= prefix and the &expires_in= marker.
                var accountString = request.Account.Serialize();

                if (accountString.Contains("access_token="))
                {
                    var replacetoken = accountString.Replace("_username_=&access_token=", "");
                    var firsttoken = replacetoken.Remove(replacetoken.IndexOf("&expires_in="));

                    // A second GET, signed with the same account, goes to fbConst.AndroidDel.
                    OAuth2Request requestremove = new OAuth2Request("GET", new Uri(fbConst.AndroidDel), null, e.Account);
                    Response responseremove = await requestremove.GetResponseAsync();
                    if (responseremove != null)
                    {
                        string userJsonremove = await responseremove.GetResponseTextAsync();
                    }
                }

                // An email is required to continue; a missing profile, or one without an email,
                // gives a short retry toast.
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

        //  get user details
        private async void getuserdetails(User user)
        {
            await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage());
            // Login continues with provider "Facebook" and the name, gender and picture from the
            // profile; the popup is removed as soon as this call returns.
            LoginHelper.GetLoginDetails(user.Email, "Facebook", user.Name, user.Gender, user.Picture);
            await PopupNavigation.PopAllAsync();

        }

        private void OnAuthError(object sender, AuthenticatorErrorEventArgs e)
        {
            var authenticator = sender as OAuth2Authenticator;
            if (authenticator != null)
            {
                // Removing a handler that was never added has no effect, so detaching both
                // completion handlers works whichever one was attached.
                authenticator.Completed -= OnAuthCompleted;
                authenticator.Completed -= FOnAuthCompleted;
                authenticator.Error -= OnAuthError;
            }
        }
        // google services
        Account account;
        /// <summary>
        /// store is the device AccountStore; account holds the last account saved by
        /// OnAuthCompleted in this instance.
        /// </summary>
        AccountStore store = AccountStore.Create();
        private async void OnAuthCompleted(object sender, AuthenticatorCompletedEventArgs e)
        {
            var authenticator = sender as OAuth2Authenticator;

            try
            {
                if (authenticator != null)
                {
                    // Handlers are removed first, so this authenticator triggers the login only
                    // once.
                    authenticator.Completed -= OnAuthCompleted;
                    authenticator.Error -= OnAuthError;
                }

                User user = null;
                if (e.IsAuthenticated)
                {
                    var request = new OAuth2Request("GET", new Uri(GlobalConstants.UserInfoUrl), null, e.Account);
                    var response = await request.GetResponseAsync();
                    if (response != null)
                    {
                        string userJson = await response.GetResponseTextAsync();
                        user = JsonConvert.DeserializeObject<User>(userJson);
                    }
                    // The account saved earlier by this instance, if any, is deleted before the
                    // new one is stored under the same app name.
                    if (account != null)
                    {
                        store.Delete(account, GlobalConstants.AppName);
                    }
                    await Xamarin.Forms.Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage());
                    // If the profile request gave no response, user is still null here and this
                    // line throws, which the catch turns into a toast.
                    LoginHelper.GetLoginDetails(user.Email, "Google", user.Name, user.Gender, user.Picture);
                    await PopupNavigation.PopAllAsync();
                    // Saved only after the login call, and kept in account so that the next
                    // completion can delete it.
                    await store.SaveAsync(account = e.Account, GlobalConstants.AppName);
                }
            }
            catch (Exception ex)
            {
                // Removes the loading popup in case it was pushed before the failure.
                await PopupNavigation.PopAllAsync();
                ShareMemoryToast.ShortMessage(ex.Message);
            }
        }
    }
}
