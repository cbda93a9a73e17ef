/*
 * Shows the email passed in by the caller and asks for a password, then signs in when the user
 * taps. The tap handler validates the entry, checks connectivity, shows a loading popup and
 * requests a token from AuthenticationBAL.GetToken on a background thread. A response without
 * error fields stores the email and access token in GlobalConstants and the application
 * properties, then opens EventPage inside a NavigationPage. Other outcomes close the popup and
 * show a toast.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Newtonsoft.Json;
using BrilaDex.Helper;
using BrilaDex.Models;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;

using BrilaDex.ServiceAccess;
using BrilaDex.CustomControls;

namespace BrilaDex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmPasswordPage : ContentPage
    {
        /// <summary>
        /// Set by CanProcess and read by the tap handler, which shows it as a toast when validation
        /// fails.
        /// </summary>
        string errorMessage = string.Empty;

        string Email = string.Empty;
        public ConfirmPasswordPage(string email)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            Email = email;
            lblUserEmail.Text=Email;
        }

        async void TapGestureRecognizer_RedirectLogin(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushModalAsync(new MainPage());
        }
        
        /// <summary>
        /// Clears errorMessage first so a message from an earlier tap cannot linger; returns true
        /// only when the password entry has text, so a whitespace-only password passes.
        /// </summary>
        bool CanProcess()
        {
            errorMessage = string.Empty;
                     
            if (string.IsNullOrEmpty(entPassword.Text))
            {
                errorMessage = "Please enter password";
                
            }
            
            
            return errorMessage == "";
        }

        async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            if (CanProcess())
            {
                try
                {
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage(), true);

                        // Running the token request off the UI thread keeps the page and loading
                        // popup responsive while it waits.
                        string result = await Task.Run(() =>
                        {
                            return AuthenticationBAL.GetToken(Email, entPassword.Text);
                        });
                        if (!(string.IsNullOrEmpty(result)))
                        {
                            LoginJsonResultModel resultdetails = JsonConvert.DeserializeObject<LoginJsonResultModel>(result);
                            // Login counts as successful only when both error and
                            // error_description are empty in the deserialized JSON.
                            if (string.IsNullOrEmpty(resultdetails.error) && string.IsNullOrEmpty(resultdetails.error_description))
                            {
                                
                                GlobalConstants.Variable_Email=Email;
                                GlobalConstants.Variable_Token = resultdetails.access_token;
                                Application.Current.Properties["Email"] = Email;
                                await Application.Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new EventPage()));
                            }
                            else
                            {

                                ShareMemoryToast.ShortMessage(resultdetails.error_description);
                            }
                            
                            // On success this runs after the EventPage modal is pushed; on a
                            // server error it runs after the toast.
                            await PopupNavigation.PopAllAsync(true);
                        }
                        else
                        {
                            await PopupNavigation.PopAllAsync(true);
                            ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                        }
                    }
                    else
                    {
                        // No loading popup was pushed on this path, so there is nothing to pop.
                        ShareMemoryToast.ShortMessage("Please check your internet connection");
                    }
                }
                catch 
                {
                    // Any exception, including a response that cannot be deserialized, ends here
                    // with the popup closed and the generic message shown.
                    await PopupNavigation.PopAllAsync(true);
                    ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                }
            }
            else
            {
                ShareMemoryToast.ShortMessage(errorMessage);
            }
        }
    }
}
