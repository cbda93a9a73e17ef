/*
 * Signs up a user whose email arrives from the calling page, after checking that email and the two
 * password entries. The tap handler runs CanSignup, which fills the shared errorMessage field. If
 * the input is valid and the device is online, the handler shows a loading popup and calls
 * SignUpUser on a worker thread. It then sorts the string reply by known phrases, or else parses
 * it as LoginJsonResultModel. On success it stores the email, token and expiry and opens
 * EventPage; every path that shows the popup also pops it.
 */
using BrilaDex.CustomControls;
using BrilaDex.Helper;
using BrilaDex.Models;
using BrilaDex.ServiceAccess;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Text.RegularExpressions;

namespace BrilaDex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PasswordCreatePage : ContentPage
    {
        string Email = string.Empty;
        /// <summary>
        /// Written by CanSignup and read by the tap handler when validation fails, so the handler
        /// can show the exact reason.
        /// </summary>
        string errorMessage = string.Empty;
        #region Regex
        Regex regex = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,3})+)$");
        #endregion

        #region Constructor
        /// <summary>
        /// The email cannot be edited on this page; it is only displayed, and CanSignup validates
        /// it against the regex.
        /// </summary>
        public PasswordCreatePage(string email)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            Email = email;
            lblUserEmail.Text = Email;
        }
        #endregion
        #region Normal Event
        private async void TapGestureRecognizer_AddProfile(object sender, EventArgs e)
        {
            if (CanSignup())
            {
                try
                {
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage());
                        // SignUpUser returns the raw reply text, which is then matched against
                        // plain phrases before any attempt to read it as JSON.
                        string HttpResult = await Task.Run(() => {return AuthenticationBAL.SignUpUser(Email, entPassword.Text); });
                        if (!string.IsNullOrEmpty(HttpResult))
                        {
                            // These phrase checks come before deserializing, so any non-empty
                            // reply without one of these phrases is assumed to be a JSON login
                            // result.
                            if (HttpResult.Contains("You already registered"))
                            {
                                await PopupNavigation.PopAllAsync();
                                ShareMemoryToast.ShortMessage("User already registered with given email address");
                            }
                            else if (HttpResult.Contains("Something went wrong"))
                            {
                                await PopupNavigation.PopAllAsync();
                                ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                            }
                            else if (HttpResult.Contains("Please enter valid details"))
                            {
                                await PopupNavigation.PopAllAsync();
                                ShareMemoryToast.ShortMessage("Please enter valid details");
                            }
                            else
                            {
                                LoginJsonResultModel jobj = JsonConvert.DeserializeObject<LoginJsonResultModel>(HttpResult);
                                // Only a reply with both error fields empty counts as success;
                                // anything else shows error_description to the user.
                                if (string.IsNullOrEmpty(jobj.error) && string.IsNullOrEmpty(jobj.error_description))
                                {
                                    GlobalConstants.Variable_Email = Email;
                                    GlobalConstants.Variable_Token = jobj.access_token;
                                    // The email, expiry and token are kept in both the static
                                    // GlobalConstants and the app property dictionary under the
                                    // keys "Email", "TokenExpiryDate" and "Token".
                                    Application.Current.Properties["Email"] = Email;
                                    Application.Current.Properties["TokenExpiryDate"] = jobj.expireDate;
                                    Application.Current.Properties["Token"]= jobj.access_token;
                                    await PopupNavigation.PopAllAsync();
                                    await Application.Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new EventPage()));
                                    ShareMemoryToast.LongMessage("Welcome to Share Memories");
                                    // Returning here skips the later PopAllAsync, since the popup
                                    // was already dismissed above.
                                    return;
                                }
                                else
                                {
                                    ShareMemoryToast.ShortMessage(jobj.error_description);
                                }
                                // Dismisses the loading popup once the error toast is shown; the
                                // success branch has already dismissed it and returned.
                                await PopupNavigation.PopAllAsync();
                            }
                        }
                        else
                        {
                            await PopupNavigation.PopAllAsync();
                            ShareMemoryToast.ShortMessage("Please try again");
                        }
                    }
                    else
                    {
                        // No loading popup was pushed on this path, so nothing is popped.
                        ShareMemoryToast.ShortMessage("Please check your internet connection");
                    }
                }
                catch (Exception ex)
                {
                    // Dismisses the popup for any failure in the call, the parsing or the
                    // navigation, then shows the exception text.
                    await PopupNavigation.PopAllAsync();
                    ShareMemoryToast.ShortMessage(ex.Message);
                }
            }
            else
            {
                ShareMemoryToast.ShortMessage(errorMessage);
            }
        }
        #endregion
        #region Validation
        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, so errorMessage holds one
        /// message at most. For example, a valid email with the password "abcd" yields only the
        /// five-character message and returns false.
        /// </summary>
        private bool CanSignup()
        {
            errorMessage = string.Empty;
            Match match = regex.Match(Email);
            #region Email
            if (string.IsNullOrEmpty(Email))
            {
                errorMessage += "Please enter Email Address";
            }
            else if (!match.Success)
            {
                errorMessage += "Please enter valid Email address";
            }
            #endregion

            #region Password
            else if (string.IsNullOrEmpty(entPassword.Text))
            {
                errorMessage += "Please enter Password";
            }
            else if (entPassword.Text.Length < 5)
            {
                errorMessage += "Password must contain minimum 5 characters.";
            }
            #endregion

            #region Confirm Password
            else if (string.IsNullOrEmpty(entConfirmPassword.Text))
            {
                errorMessage += "Please enter Confirm Password";
            }
            else if (entPassword.Text != entConfirmPassword.Text)
            {
                errorMessage += "Password and Confirm password must be same";
            }
            #endregion
            // An empty message means every check passed.
            return errorMessage == "";
        }
        #endregion

        private async void TapGestureRecognizer_LoginWithDifferentAccount(object sender, EventArgs e)
        {
           // Opens the sign-in page modally inside a new NavigationPage, so the user can start
           // with another email.
           await Application.Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new MainPage()));
        }
    }
}
