/*
 * Drives the email step of a direct login. LoginCommand runs ProcessLogin, which validates the
 * email with CanLogin, checks for internet access, asks the service about the account, and opens
 * the password-creation or password-confirmation page according to phrases found in the reply.
 * IsBusy is raised for the duration, and each change notifies bindings and re-evaluates the
 * command. A loading popup covers the service call and is removed before the reply is handled.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using BrilaDex.ServiceAccess;
using BrilaDex.CustomControls;
using Plugin.DownloadManager.Abstractions;
using BrilaDex.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BrilaDex.ViewModels
{
    public class LoginViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public Command LoginCommand { get; }
        Regex regex = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,3})+)$");
        public LoginViewModel()
        {
            // No can-execute predicate is given, so the command stays executable while IsBusy is
            // true.
            LoginCommand = new Command(async () => await ProcessLogin());
        }

        private void OnPropertyChanged([CallerMemberName] string name = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        string email = string.Empty;
        public string Email
        {
            get { return email; }
            set
            {
                email = value;
                OnPropertyChanged(nameof(Email));
            }
        }
        bool isBusy;

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
                LoginCommand.ChangeCanExecute();
            }
        }
        string message = string.Empty;

        public string Message
        {
            get { return message; }
            set
            {
                message = value;
                OnPropertyChanged(nameof(Message));
            }
        }
        /// <summary>
        /// Filled by CanLogin and shown as a toast when validation fails.
        /// </summary>
        string errorMessage = string.Empty;
        private async Task ProcessLogin()
        {
            // Read once, before validation; this snapshot decides the online branch below.
            NetworkAccess accessType = Connectivity.NetworkAccess;

            // Set before validation, so every exit path below has to reset it, and each branch
            // does.
            IsBusy = true;
            if (CanLogin())
            {
                try
                {
                    if (accessType == NetworkAccess.Internet)
                    {
                        await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage());

                        // Task.Run unwraps the returned task, so response is the reply string or
                        // null; "Direct" is sent as the login provider.
                        var response = await Task.Run(() => AuthenticationBAL.CheckUserAccount(Email,"Direct"));

                        // The popup is removed before the reply is examined, so the next page or
                        // toast is not hidden behind it.
                        await PopupNavigation.PopAllAsync();
                        IsBusy = false;

                        // Null (a ServiceAgent failure) and empty both lead to the connection
                        // toast in the else below; a non-empty reply that matches none of the
                        // phrases shows nothing.
                        if (!string.IsNullOrEmpty(response))
                        {
                            // Replies are matched by substring in this order, and the first match
                            // wins.
                            if (response.Contains("User is not resistered"))
                            {
                                await Application.Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new PasswordCreatePage(Email)));

                            }

                            else
                            if (response.Contains("Please enter valid details"))
                            {
                                ShareMemoryToast.LongMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                            }
                            else if (response.Contains("You already registered with"))
                            {
                                // Only this branch parses the reply, putting its Message into the
                                // toast.
                                var responseContent = JsonConvert.DeserializeObject<RootObject>(response);
                                ShareMemoryToast.LongMessage(responseContent.Message);
                            }
                            else if (response.Contains("User is already exists"))
                            {
                                await Application.Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new ConfirmPasswordPage(Email)));

                            }
                        }
                        else
                        {
                            ShareMemoryToast.LongMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                        }
                    }
                    else
                    {
                        ShareMemoryToast.LongMessage("Please check your internet connection");
                        IsBusy = false;
                    }
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    // Clears the loading popup in case the exception came after it was pushed.
                    await PopupNavigation.PopAllAsync();
                    ShareMemoryToast.LongMessage(ex.Message);
                }
            }
            else
            {
                IsBusy = false;
                ShareMemoryToast.LongMessage(errorMessage);
            }
        }
        private bool CanLogin()
        {
            try
            {
                errorMessage = string.Empty;
                // An empty email sets its own message; only a non-empty one reaches the regex.
                if (string.IsNullOrEmpty(this.email))
                {
                    errorMessage = "Please enter EmailID";
                }
                else if (!regex.Match(this.email).Success)
                {
                    errorMessage += "Please enter valid Email ID Or Password";
                }
                // The email is valid only when no message was set.
                return errorMessage == "";
            }
            catch (Exception ex)
            {

            }
            return errorMessage == "";
        }
    }
}
