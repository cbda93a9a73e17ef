/*
 * Shows the signed-in user's email, name and photo, first from values stored in
 * Application.Current.Properties and then refreshed from a profile service when the device is
 * online. The refreshed values are written back to those properties and kept in two fields that
 * the edit button passes to ProfileEditPage. Logging out removes the session keys and shows
 * MainPage modally.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Plugin.Connectivity;

using BrilaDex.Models;
using BrilaDex.ServiceAccess;

namespace BrilaDex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : ContentPage
    {
        /// <summary>
        /// Latest known photo path and name, handed to ProfileEditPage; both stay empty until a
        /// profile has been read from properties or the service.
        /// </summary>
        private string _userImagePath = string.Empty;
        private string _userName = string.Empty;

        public ProfilePage()
        {
            InitializeComponent();
            // Placeholder image, replaced in OnAppearing only when a photo path is found.
            imgProfile.Source = "profile";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Both keys are needed; without them the labels keep their XAML text and no service
            // call is made.
            if (Application.Current.Properties.ContainsKey("Email")
                && Application.Current.Properties.ContainsKey("UserDisplayName"))
            {
                string userEmail = Application.Current.Properties["Email"] as string;
                string userName = Application.Current.Properties["UserDisplayName"] as string;
                string userImagePath = Application.Current.Properties["UserProfileImage"] as string;

                lblEmail.Text = "Email:" + userEmail;
                lblUserName.Text = "Name:" + userName;
                _userName = userName;

                // A null or empty stored path leaves the current image and _userImagePath
                // unchanged.
                if (!string.IsNullOrEmpty(userImagePath))
                {
                    imgProfile.Source = userImagePath;
                    _userImagePath = userImagePath;
                }

                // Not awaited, so the stored values appear at once and the service result may
                // overwrite them later.
                GetUserProfile(userEmail);
            }
        }

        /// <summary>
        /// Task.Run keeps the service call off the UI thread; the await resumes on the captured
        /// context, so the label updates below run back on the UI thread.
        /// </summary>
        private async void GetUserProfile(string email)
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    var responseJson = await Task.Run(() =>
                    {
                        return UserProfileBAL.GetUserProfile(email);
                    });

                    if (!string.IsNullOrEmpty(responseJson))
                    {
                        var user = JsonConvert.DeserializeObject<AppUser>(responseJson);
                        // Only a response whose Id is non-empty updates anything; an empty body or
                        // a blank Id leaves the cached display as it is.
                        if (!string.IsNullOrEmpty(user.Id))
                        {
                            // Saved back to properties so the next OnAppearing shows these values
                            // before the refresh.
                            Application.Current.Properties["User_ID"] = user.Id;
                            Application.Current.Properties["UserDisplayName"] = user.Name;
                            Application.Current.Properties["UserProfileImage"] = user.PhotoPath;

                            lblEmail.Text = "Email: " + email;
                            lblUserName.Text = "Name: " + user.Name;
                            imgProfile.Source = user.PhotoPath;
                            _userName = user.Name;
                            _userImagePath = user.PhotoPath;
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        private async void Edit_Clicked(object sender, EventArgs e)
        {
            // Passes whatever the fields hold at click time, which may still be empty strings.
            await Navigation.PushAsync(new ProfileEditPage(_userName, _userImagePath));
        }

        private async void btnLogout_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Removing these keys means a later OnAppearing finds no Email and skips loading
                // the profile.
                if (Application.Current.Properties.ContainsKey("Email"))
                {
                    Application.Current.Properties.Remove("Email");
                }

                if (Application.Current.Properties.ContainsKey("TokenExpiryDate"))
                {
                    Application.Current.Properties.Remove("TokenExpiryDate");
                }

                if (Application.Current.Properties.ContainsKey("UserDisplayName"))
                {
                    Application.Current.Properties.Remove("UserDisplayName");
                }

                if (Application.Current.Properties.ContainsKey("User_ID"))
                {
                    Application.Current.Properties.Remove("User_ID");
                }

                if (Application.Current.Properties.ContainsKey("UserProfileImage"))
                {
                    Application.Current.Properties.Remove("UserProfileImage");
                }

                if (Application.Current.Properties.ContainsKey("UserEventsData"))
                {
                    Application.Current.Properties.Remove("UserEventsData");
                }

                if (Application.Current.Properties.ContainsKey("UserNotificationsData"))
                {
                    Application.Current.Properties.Remove("UserNotificationsData");
                }

                // MainPage is pushed as a modal page on top of the current navigation.
                await Application.Current.MainPage.Navigation.PushModalAsync(new MainPage());
            }
            catch(Exception ex)
            {

            }
        }
    }
}
