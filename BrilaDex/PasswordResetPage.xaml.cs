/*
 * Lets the user request a password reset for an email address, which can be passed in pre-filled.
 * On tap, the page checks connectivity and validates the address, then shows a loading popup. It
 * calls ForgotPassword on a background thread and maps the server's reply text to a toast. On
 * success it sets a global flag and opens MainPage modally.
 */
using BrilaDex.CustomControls;
using BrilaDex.Helper;
using BrilaDex.ServiceAccess;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaDex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PasswordResetPage : ContentPage
    {
        string Message = "";
        string errorMessage = string.Empty;
        Regex regex = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,3})+)$");
        public PasswordResetPage(string email)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            entEmail.Text = email;
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                if (ValidateData())
                {
                    await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage(), true);

                    // Task.Run keeps the blocking server call off the UI thread while the loading
                    // popup is shown.
                    string result = await Task.Run(() => AuthenticationBAL.ForgotPassword(entEmail.Text));
                    // Closes every open popup, including the loading page, before any toast or
                    // navigation.
                    await PopupNavigation.PopAllAsync(true);
                    // A null or empty reply is treated as an unreachable server, not as a rejected
                    // email.
                    if (!string.IsNullOrEmpty(result))
                    {
                        // Outcomes are told apart by substrings of the reply text, so a change in
                        // the server's wording falls through to "Please try again".
                        if (result.Contains("Password Sent"))
                        {
                            // The flag is set before MainPage is created and pushed.
                            GlobalConstants.Variable_Password_Change = true;
                            await Application.Current.MainPage.Navigation.PushModalAsync(new MainPage());
                            ShareMemoryToast.ShortMessage("Password sent to your registered email address");
                        }
                        else if (result.Contains("provide valid Email"))
                            ShareMemoryToast.ShortMessage("User not found with the given email, Please enter valid email address");
                        else
                            ShareMemoryToast.ShortMessage("Please try again");
                    }
                    else
                        ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                }
                else
                    ShareMemoryToast.LongMessage(errorMessage);
            }
            else
            {
                IsBusy = false;
                ShareMemoryToast.ShortMessage("Please check your Internet Connectivity");
            }
        }

        private async void TapGestureRecognizer_RedirectLogin(object sender, EventArgs e)
        {
            // Opens MainPage without setting Variable_Password_Change.
            await Navigation.PushModalAsync(new MainPage());
        }

        private bool ValidateData()
        {
            try
            {
                // Cleared first so a previous failure's text does not carry over.
                errorMessage = string.Empty;
                if (string.IsNullOrEmpty(entEmail.Text))
                {
                    errorMessage = "Please enter EmailID";
                }
                else if (!regex.Match(entEmail.Text).Success)
                {
                    errorMessage += "Please enter valid Email ID";
                }

                return errorMessage == "";
            }
            catch (Exception)
            {
            }
            // Reached only if validation throws; the result then depends on how much of
            // errorMessage was set before the exception.
            return errorMessage == "";
        }
    }
}
