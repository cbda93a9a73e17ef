/*
 * Shows the signed-in user's events as a list. It first fills the list from a cached JSON copy in
 * the application properties, then refreshes it from the server. OnAppearing joins an event named
 * in a pending deep link, shows the cache, then calls ExecuteProcess. ExecuteProcess starts the
 * profile fetch and the events fetch as un-awaited async void calls, so they run at the same time.
 * A single add-event popup is reused, and closing it reloads the list. The back button must be
 * pressed twice within two seconds to close the app.
 */
using BrilaDex.CustomControls;
using BrilaDex.Helper;
using BrilaDex.Interfaces;
using BrilaDex.Models;
using BrilaDex.ServiceAccess;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaDex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventPage : ContentPage
    {
        /// <summary>
        /// Guards against pushing the popup twice on quick taps. It is set on tap and cleared only
        /// when the popup disappears.
        /// </summary>
        bool _userTapped = false;
        /// <summary>
        /// This instance is handed to the popup once, in the constructor. GetEvents later assigns a
        /// new list to this field, which does not change the instance the popup already holds.
        /// </summary>
        List<AlbumModel> albumsList = new List<AlbumModel>();
        /// <summary>
        /// Passed to GetEvents as isDisplayLoading. It is cleared when cached data is already on
        /// screen, so no loading popup covers it, and it is set back to true by each fetch.
        /// </summary>
        private bool _canLoad = true;

        public string DeepLink = string.Empty;

        public EventPage()
        {
            InitializeComponent();

            TapGestureRecognizer tapGestureRecognizerAddNewEvent = new TapGestureRecognizer();

            // Built once per page and pushed again on every tap, so its Disappearing handler is
            // attached only once.
            AddEventPopupPage addNewEventPage = new AddEventPopupPage(albumsList);

            tapGestureRecognizerAddNewEvent.Tapped += async (s, e) =>
            {
                if (_userTapped)
                    return;
                _userTapped = true;

                await PopupNavigation.PushAsync(addNewEventPage);
            };

            imgAddEvent.GestureRecognizers.Add(tapGestureRecognizerAddNewEvent);

            // Closing the popup re-enables the tap and reloads profile and events.
            addNewEventPage.Disappearing += AddNewEventPage_Disappearing;
        }

        private void AddNewEventPage_Disappearing(object sender, EventArgs e)
        {
            _userTapped = false;
            ExecuteProcess();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalConstants.CanExecuteGetEventDetails = false;
            GlobalConstants.SelectedGlobalAlbumID = 0;
            
            if (!string.IsNullOrEmpty(App.strDeepLink))
            {
                string[] strValues = App.strDeepLink.Split('/');
                if (strValues.Length > 4)
                {
                    string[] strReferralCode = strValues[3].Split('=');
                    string[] strEventID = strValues[4].Split('=');
                    // If either segment lacks an '=' value, nothing is sent and App.strDeepLink
                    // stays set.
                    if (strReferralCode.Length > 1 && strEventID.Length > 1)
                    {
                        string strReferCode = strReferralCode[1];
                        string stringEventID = strEventID[1];
                        // Not awaited, so the join runs alongside the cache display and
                        // ExecuteProcess below.
                        AddUserToEvent(strReferCode, stringEventID);
                    }
                }
            }
            if (Application.Current.Properties.ContainsKey("UserEventsData"))
            {
                string strEventsData = Application.Current.Properties["UserEventsData"] as string;

                if (strEventsData != null && strEventsData.Length > 0)
                {
                    _canLoad = false;
                    // This local shadows the field, so the field keeps its previous contents.
                    List<AlbumModel> albumsList = JsonConvert.DeserializeObject<List<AlbumModel>>(strEventsData);
                    // Rows are ordered by AlbumID, highest first.
                    lstView.ItemsSource = albumsList.OrderByDescending(e => e.AlbumID);
                    stackNoEvents.IsVisible = false;
                }
            }
            ExecuteProcess();
        }

        /// <summary>
        /// Tries once: a reply without "Successfully" is shown and clears the deep link; an empty
        /// reply or an exception keeps it, so a later OnAppearing tries the join again.
        /// </summary>
        private async void AddUserToEvent(string strReferralCode, string strEventID)
        {
            if (Application.Current.Properties.ContainsKey("Email"))
            {
                string Email = Application.Current.Properties["Email"] as string;

                try
                {
                    if (CrossConnectivity.Current.IsConnected)
                    {

                        string strUserAlbumsResult = await Task.Run(() => AlbumBAL.AddUserToAlbum(strEventID, strReferralCode, Email));

                        if (!string.IsNullOrEmpty(strUserAlbumsResult))
                        {
                            if (strUserAlbumsResult.Contains("Successfully"))
                            {
                                ShareMemoryToast.ShortMessage("You have successfully joined the event");
                                App.strDeepLink = "";
                                // Reloads with the default isDisplayLoading of false, so no
                                // loading popup is shown.
                                GetEvents(Email);
                            }
                            else
                            {
                                // The server's reply is shown with its double quotes replaced by
                                // spaces.
                                ShareMemoryToast.ShortMessage(strUserAlbumsResult.Replace('"', ' '));
                                App.strDeepLink = "";
                            }
                        }
                        else
                            ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                    }
                }
                catch (Exception ex)
                {
                    ShareMemoryToast.ShortMessage(ex.Message);
                }
            }
        }

        /// <summary>
        /// Holds the time until which a second back press closes the app. MinValue makes the first
        /// press always show the hint.
        /// </summary>
        DateTime onBack = DateTime.MinValue;
        protected override bool OnBackButtonPressed()
        {
            DateTime now = DateTime.Now;
            // A press at or after the stored time only shows the hint and sets a deadline two
            // seconds ahead. A press before it closes the app.
            if (onBack <= now)
            {
                ShareMemoryToast.LongMessage("Press back again to exist");
                onBack = now.AddSeconds(2);
            }
            else
            {
                var utilityServices = DependencyService.Get<IUtilityServices>();
                // If no IUtilityServices implementation is registered, Get returns null and the
                // press does nothing.
                utilityServices?.CloseApplication();
            }

            // Returning true stops the default back navigation in both branches.
            return true;
        }

        private void ExecuteProcess()
        {
            if (Application.Current.Properties.ContainsKey("Email"))
            {
                string email = Application.Current.Properties["Email"] as string;
                GetUserProfile(email);
                GetEvents(email, _canLoad);
            }
        }

        private async void GetEvents(string email, bool isDisplayLoading = false)
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    if (isDisplayLoading)
                    {
                        await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage());
                    }

                    // The fetch runs off the UI thread. _canLoad is reset after it, whatever the
                    // result.
                    string strUserAlbumsResult = await Task.Run(() => AlbumBAL.GetUserAlbums(email));
                    _canLoad = true;
                    if (!string.IsNullOrEmpty(strUserAlbumsResult))
                    {
                        // Pops every popup on the PopupNavigation stack, not only the loading
                        // page.
                        await PopupNavigation.PopAllAsync(true);
                        // Any reply containing "not found" is treated as the user having no
                        // events.
                        if (strUserAlbumsResult.Contains("not found"))
                        {
                            stackEventsView.IsVisible = false;
                            stackNoEvents.IsVisible = true;
                        }
                        else
                        {
                            albumsList = JsonConvert.DeserializeObject<List<AlbumModel>>(strUserAlbumsResult);
                            if (albumsList.Count() > 0)
                            {
                                lstView.ItemsSource = albumsList.OrderByDescending(e => e.AlbumID);
                                stackEventsView.IsVisible = true;
                                stackNoEvents.IsVisible = false;
                                // The raw reply is cached only when it holds at least one event. A
                                // "not found" reply or an empty list leaves the earlier cache in
                                // place for the next OnAppearing.
                                Application.Current.Properties["UserEventsData"] = strUserAlbumsResult;
                            }
                            else
                            {
                                stackEventsView.IsVisible = false;
                                stackNoEvents.IsVisible = true;
                            }
                        }
                    }
                    else
                    {
                        await PopupNavigation.PopAllAsync(true);
                        ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                    }
                }
                else
                {
                    await PopupNavigation.PopAllAsync(true);
                    ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                }
            }
            catch (Exception ex)
            {
                await PopupNavigation.PopAllAsync(true);
                ShareMemoryToast.ShortMessage(ex.Message);
            }
            // Reached on every path, including after an exception, so the pull-to-refresh
            // indicator always stops.
            lstView.EndRefresh();
        }

        private async void GetUserProfile(string email)
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    string strUserProfileDetailsResponse = await Task.Run(() => UserProfileBAL.GetUserProfile(email));

                    if (!string.IsNullOrEmpty(strUserProfileDetailsResponse))
                    {
                        AppUser appUserDetails = JsonConvert.DeserializeObject<AppUser>(strUserProfileDetailsResponse);

                        // The stored user properties are overwritten only when the reply carries a
                        // non-empty Id.
                        if (!string.IsNullOrEmpty(appUserDetails.Id))
                        {
                            Application.Current.Properties["User_ID"] = appUserDetails.Id;
                            Application.Current.Properties["UserDisplayName"] = appUserDetails.Name;
                            Application.Current.Properties["UserProfileImage"] = appUserDetails.PhotoPath;
                            Application.Current.Properties["ReferralCode"] = appUserDetails.ReferralCode;
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }

        private async void Notifications_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new NotificationPage());
        }

        private async void Settings_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ProfilePage());
        }

        /// <summary>
        /// Opens the details page for the tapped event.
        /// </summary>
        private async void lstView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Reads SelectedItem rather than e, so the cast gives null when selection is cleared,
            // and then no page opens. Because the selection is never reset, tapping the same row
            // again may not raise this event.
            AlbumModel album = (AlbumModel)lstView.SelectedItem;
            if (album == null)
                return;
            await Navigation.PushAsync(new EventDetailsPage(album));
        }

        private async void Profile_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ProfilePage());
        }

        private void lstView_Refreshing(object sender, EventArgs e)
        {
            // Without a stored Email, no fetch runs, and the refresh indicator is not ended here.
            if (Application.Current.Properties.ContainsKey("Email"))
            {
                string email = Application.Current.Properties["Email"] as string;

                // Uses the default of no loading popup, since the list's own refresh indicator is
                // showing.
                GetEvents(email);
            }
        }
    }
}
