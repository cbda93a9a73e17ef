/*
 * Shows a two-screen onboarding carousel that advances every three seconds and offers email,
 * Facebook and Google sign-in. The constructor builds the fixed slide list, OnAppearing binds it
 * and starts the auto-slide timer, and a counter field lets only the newest timer move the
 * carousel. The back button needs two presses within two seconds to close the app. The Facebook
 * completion handler fetches the profile, calls a second URL with the same account, and passes the
 * user to LoginHelper behind a loading popup; the handler that reports the provider as Google also
 * replaces the account kept in an AccountStore.
 */
using BrilaDex.CustomControls;
using BrilaDex.Helper;
using BrilaDex.Interfaces;
using BrilaDex.Models;
using BrilaDex.ViewModels;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Auth;
using Xamarin.Auth.Presenters;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace BrilaDex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SliderPage : ContentPage
    {
        /// <summary>
        /// Fixed slide content, filled once in the constructor and bound to the carousel on every
        /// appearance; AutoSlide wraps around using its count.
        /// </summary>
        List<StaticSliderDataModel> data = new List<StaticSliderDataModel>();
        /// <summary>
        /// Moment until which a second back press closes the app; MinValue means the first press
        /// always only shows the toast.
        /// </summary>
        private DateTime onBack = DateTime.MinValue;

        public SliderPage()
        {
            InitializeComponent();

            data.Add(new StaticSliderDataModel()
            {
                Label1 = "Bring people together",
                Label2 = "Create shared albums with friends",
                Label3 = "for parties, trips, weddings and more",
                ImageSource = "sliderphone1"
            });

            data.Add(new StaticSliderDataModel()
            {
                Label1 = "Easy sharing",
                Label2 = "Share your photos, videos to your",
                Label3 = "friends, family and others",
                ImageSource = "sliderphone2"
            });

            BindingContext = new SliderViewModel();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

            CarouselScreenPages.ItemsSource = data;

            AutoSlide();
        }

        /// <summary>
        /// Generation counter for AutoSlide timers; each call takes a new value so older timers can
        /// tell they are stale.
        /// </summary>
        int slideTimer;

        /// <summary>
        /// SlidePosition is local, so each new timer restarts the cycle: with two slides it sets
        /// positions 1, 0, 1, 0 every three seconds, whatever slide the user had swiped to.
        /// </summary>
        public void AutoSlide()
        {
            //by default starting index is at 0th position

            int SlidePosition = 0;

            // Each OnAppearing starts another timer; an older one stops at its next tick without
            // moving the carousel, so only the newest runs.
            int timer = ++slideTimer;
            Device.StartTimer(TimeSpan.FromSeconds(3), () => {
                if (timer != slideTimer)
                    return false;
                SlidePosition++;

                if (SlidePosition == data.Count)
                {
                    // After the last screen, go back to the 0th position

                    SlidePosition = 0;
                }

                CarouselScreenPages.Position = SlidePosition;
                // Returning true keeps Device.StartTimer repeating the callback.
                return true;
            });
        }
        /// <summary>
        /// Example: a press at 10:00:00 sets onBack to 10:00:02; a press at 10:00:01 finds onBack
        /// later than now and closes the app, while one at 10:00:03 shows the toast again.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            DateTime time = DateTime.Now;

            if (onBack <= time)
            {
                //This will show the toast. 
                ShareMemoryToast.LongMessage("Press back again to exist");
                onBack = time.AddSeconds(2);
            }
            else
            {
                //This will close the application. 
                var utilityServices = DependencyService.Get<IUtilityServices>();
                utilityServices?.CloseApplication();
            }

            // Returning true consumes the back press, so the page is never popped by the system.
            return true;
        }

        private async void BtnLogin_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new MainPage());
        }

        private void BtnFacebookLogin_Clicked(object sender, EventArgs e)
        {

            // In Xamarin.Auth this constructor's null and true arguments are the username callback
            // and the native-UI flag.
            var authenticator = new OAuth2Authenticator(
                    fbConst.AndroidClientId,
                    fbConst.AndroidClientSecret,
                    fbConst.Scope,
                    new Uri(fbConst.AuthorizeUrl),
                    new Uri(fbConst.AndroidRedirectUrl),
                    new Uri(fbConst.AccessTokenUrl),
                    null,
                    true)
            {
                AllowCancel = true
            };
            // Only FOnAuthCompleted is attached here; OnAuthError detaches it, and nothing in it
            // detaches the handlers once the flow completes.
            authenticator.Completed += FOnAuthCompleted;
            authenticator.Error += OnAuthError;
            AuthenticationState.Authenticator = authenticator;

            var presenter = new OAuthLoginPresenter();
            presenter.Login(authenticator);
        }

        async void FOnAuthCompleted(object sender, AuthenticatorCompletedEventArgs e)
        {
            User user = null;
            if (e.IsAuthenticated)
            {
                // The profile request is signed with the account the flow returned.
                var request = new OAuth2Request("GET", new Uri(fbConst.UserInfoUrl), null, e.Account);
                var response = await request.GetResponseAsync();
                if (response != null)
                {
                    string userJson = await response.GetResponseTextAsync();
                    user = JsonConvert.DeserializeObject<User>(userJson);
                }
                // The serialized account is a query-style string; the token is what lies between
                // the "access_token=" prefix and "&expires_in=".
                string accountString = request.Account.Serialize();

                if (accountString.Contains("access_token="))
                {
                    //Delete the Facebook login session after parsing the token for security
                    string credentials = accountString.Replace("_username_=&access_token=", "");
                    // Example: "_username_=&access_token=abc&expires_in=60" becomes
                    // "abc&expires_in=60", and cutting at the marker leaves "abc".
                    string access_Token = credentials.Remove(credentials.IndexOf("&expires_in="));

                    var logoutRequest = new OAuth2Request("GET", new Uri(fbConst.AndroidDel), null, e.Account);
                    var logoutResponse = await logoutRequest.GetResponseAsync();
                    if (logoutResponse != null)
                    {
                        string responseJson = await logoutResponse.GetResponseTextAsync();
                    }
                }

                // A null response or a profile without email ends here with a retry toast; an
                // unauthenticated result shows nothing.
                if (user != null && !string.IsNullOrEmpty(user.Email))
                {
                    getuserdetails(user);
                }
                else
                    ShareMemoryToast.ShortMessage("Please try again");
            }
        }

        /// <summary>
        /// async void, so callers cannot await it; the loading popup stays up while GetLoginDetails
        /// runs and PopAllAsync then closes every popup, not just this one.
        /// </summary>
        private async void getuserdetails(User user)
        {
            await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage(), true);
            LoginHelper.GetLoginDetails(user.Email, "Facebook", user.Name, user.Gender, user.Picture);
            await Rg.Plugins.Popup.Services.PopupNavigation.PopAllAsync();
        }

        private void OnAuthError(object sender, AuthenticatorErrorEventArgs e)
        {
            var authenticator = sender as OAuth2Authenticator;
            if (authenticator != null)
            {
                // Removing a handler that was never attached does nothing, so this runs safely for
                // either sign-in flow.
                authenticator.Completed -= OnAuthCompleted;
                authenticator.Completed -= FOnAuthCompleted;
                authenticator.Error -= OnAuthError;
            }
        }

        async void OnAuthCompleted(object sender, AuthenticatorCompletedEventArgs e)
        {
            var authenticator = sender as OAuth2Authenticator;
            try
            {

                if (authenticator != null)
                {
                    authenticator.Completed -= OnAuthCompleted;
                    authenticator.Error -= OnAuthError;
                }
                // If the profile response is null, user stays null and the user.Email access
                // throws into the catch, which shows the exception message.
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


                    // The previously saved account is removed before the new one is saved under
                    // the same app name.
                    if (account != null)
                    {
                        store.Delete(account, GlobalConstants.AppName);
                    }

                    await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage(), true);

                    LoginHelper.GetLoginDetails(user.Email, "Google", user.Name, user.Gender, user.Picture);

                    await Rg.Plugins.Popup.Services.PopupNavigation.PopAllAsync();

                    // The assignment updates the field first, so the next sign-in deletes this
                    // account.
                    await store.SaveAsync(account = e.Account, GlobalConstants.AppName);
                }
            }
            catch (Exception ex)
            {
                // Clears the overlay in case the failure happened after it was pushed, and shows
                // the failure.
                await Rg.Plugins.Popup.Services.PopupNavigation.PopAllAsync();
                ShareMemoryToast.ShortMessage(ex.Message);
            }
        }

        /// <summary>
        /// Null until a sign-in completes in this page instance, so the first completion has
        /// nothing to delete.
        /// </summary>
        Account account;
        AccountStore store = AccountStore.Create();
    }
}
