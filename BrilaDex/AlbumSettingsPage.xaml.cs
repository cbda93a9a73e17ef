/*
 * Shows a popup menu of actions for one album, called an event in the UI, and carries out the
 * chosen action. OnAppearing builds the option list, ending with Delete Event when the stored user
 * ID equals the album's creator ID and with Leave Event otherwise. Tapping an item switches on its
 * text: some options set static flags in GlobalConstants and close the popups, some push other
 * pages, and delete or leave call AlbumBAL on a background thread behind a loading popup.
 * LeaveTheEvent sends the user ID read in OnAppearing. Results and errors are shown as short toast
 * messages.
 */
using BrilaDex.CustomControls;
using BrilaDex.Helper;
using BrilaDex.Interfaces;
using BrilaDex.Models;
using BrilaDex.ServiceAccess;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaDex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlbumSettingsPage : PopupPage
    {
        /// <summary>
        /// Filled again in OnAppearing, which clears it first.
        /// </summary>
        IList<string> menuOptionsList = new List<string>();
        /// <summary>
        /// Set from the "User_ID" application property in OnAppearing, compared with the album
        /// creator to pick the last menu option, and sent with a leave request.
        /// </summary>
        string _userID = "";

        /// <summary>
        /// The constructor replaces this default instance with the album passed in.
        /// </summary>
        AlbumModel selectedItem = new AlbumModel();

        public AlbumSettingsPage(AlbumModel item)
        {
            InitializeComponent();
            selectedItem = item;
        }

        protected override Task OnAppearingAnimationEnd()
        {
            return base.OnAppearingAnimationEnd();
        }

        protected override Task OnDisappearingAnimationBegin()
        {
            return base.OnDisappearingAnimationBegin();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                if (Application.Current.Properties.ContainsKey("User_ID"))
                {

                    // The "as" cast gives null if the stored value is not a string.
                    _userID = Application.Current.Properties["User_ID"] as string;
                }

                // Without this, each later appearance of the same page would add the five options
                // again.
                menuOptionsList.Clear();
                menuOptionsList.Add("Upload Photo or Video");
                menuOptionsList.Add("Send Invite");
                menuOptionsList.Add("See Members");
                menuOptionsList.Add("Rename Event");

                //Add either Leave Event or Delete Event
                if (_userID == selectedItem.AlbumCreatedByUserID)
                {
                    menuOptionsList.Add("Delete Event");
                }
                else
                {
                    menuOptionsList.Add("Leave Event");
                }

                // These strings are also the case labels in lstView_ItemTapped, so any change to
                // the menu text has to be made in both places.
                lstView.ItemsSource = menuOptionsList;
            }
            catch (Exception ex)
            {
                // Any exception here, such as a missing album, ends up as a toast and the list
                // keeps its previous source.
                ShareMemoryToast.ShortMessage(ex.Message);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }

        protected override bool OnBackgroundClicked()
        {
            // Returning false stops the popup library from closing only this page; CloseAllPopup
            // removes every open popup instead.
            CloseAllPopup();
            return false;
        }

        /// <summary>
        /// Because this is async void, callers carry on before the popups have actually closed.
        /// </summary>
        private async void CloseAllPopup()
        {
            await Navigation.PopAllPopupAsync();
        }

        async void lstView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // These values are read on every tap but only Send Invite uses them.
            var AlbumID = selectedItem.AlbumID.ToString();
            var Title = selectedItem.AlbumName;
            string SharedBy = "";
            if (Application.Current.Properties.ContainsKey("UserDisplayName"))
            {
                SharedBy = Application.Current.Properties["UserDisplayName"] as string;
            }
            else
            {
                // Falls back to Email when no display name is stored; if neither key is present,
                // the dictionary indexer throws.
                SharedBy = Application.Current.Properties["Email"] as string;
            }

            string ReferralCode = Application.Current.Properties["ReferralCode"] as string;


            // Matches the tapped text exactly against the strings added in OnAppearing; any other
            // text does nothing.
            switch (e.Item.ToString())
            {
                case "Upload Photo or Video":
                    // Only raises a shared flag and closes the menu; the gallery picker itself is
                    // started by whatever code reads this flag.
                    GlobalConstants.CanExecuteGallerySelection = true;
                    CloseAllPopup();
                    break;

                case "Send Invite":
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        // The platform-specific IEventInvite implementation is looked up through
                        // DependencyService and receives the referral code, album ID, title and
                        // sharer name.
                        DependencyService.Get<IEventInvite>().SendInvitationID(ReferralCode, AlbumID, Title, SharedBy);
                    }
                    else
                    {
                        ShareMemoryToast.ShortMessage("Please check your Internet Connectivity");
                    }
                    CloseAllPopup();
                    break;

                case "See Members":
                    if (selectedItem != null && selectedItem.SharedUsers != null)
                    {
                        // The members page is pushed on the normal navigation stack before the
                        // popups are closed, so it stays visible once the menu is gone.
                        await Navigation.PushAsync(new AlbumSharedMembersPage(selectedItem));
                    }
                    else
                    {
                        ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                    }
                    CloseAllPopup();
                    break;
                case "Rename Event":
                    // When the key is missing nothing happens and this menu stays open, because
                    // this branch never calls CloseAllPopup.
                    if (Application.Current.Properties.ContainsKey("UserEventsData"))
                    {
                        var UserData = Application.Current.Properties["UserEventsData"] as string;
                        if (UserData != null && UserData.Length >= 1)
                        {
                            // The stored JSON is read as a list of AlbumModel and handed to the
                            // rename popup together with this album's ID, and that popup opens on
                            // top of this menu.
                            var myUserDetails = JsonConvert.DeserializeObject<List<AlbumModel>>(UserData);

                            await PopupNavigation.PushAsync(new AlbumRenamePage(myUserDetails, selectedItem.AlbumID), true);
                        }
                        else
                        {
                            ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                        }
                    }
                    break;
                case "Delete Event":
                    // DisplayAlert returns true for "Yes"; a "No" answer just closes the menu.
                    var userAction = await DisplayAlert("Confirm", "Do you want to delete the event?", "Yes", "No");
                    if (userAction == true)
                    {
                        await DeleteTheEvent(selectedItem.AlbumID);
                    }
                    else
                    {
                        CloseAllPopup();
                    }
                    break;
                case "Leave Event":
                    var userActionLeave = await DisplayAlert("Confirm", "Do you want to leave the event?", "Yes", "No");
                    if (userActionLeave == true)
                    {
                        await LeaveTheEvent(selectedItem.AlbumID);
                    }
                    else
                    {
                        CloseAllPopup();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows a loading popup, calls AlbumBAL.DeleteEvent off the UI thread and treats an empty
        /// reply or one containing "not found" as a failure. Any other reply is shown with its
        /// double quotes turned into spaces, so a reply of "Deleted" with quotes shows as " Deleted
        /// ". The flags set on success tell other code to reload event details for this album.
        /// </summary>
        private async Task DeleteTheEvent(long albumID)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                // Pushed onto the main page's navigation so that the later PopAllAsync calls
                // remove both this loading popup and the menu.
                await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage());
                
                string data = await Task.Run(() => AlbumBAL.DeleteEvent(albumID.ToString()));
                if (!string.IsNullOrEmpty(data))
                {
                    if (data.Contains("not found"))
                    {
                        // Popups are removed before the toast so the message is not hidden behind
                        // the loading popup.
                        await PopupNavigation.PopAllAsync();
                        ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                    }
                    else
                    {
                        ShareMemoryToast.ShortMessage(data.Replace('"', ' '));
                        GlobalConstants.CanExecuteGetEventDetails = true;
                        GlobalConstants.SelectedGlobalAlbumID = albumID;
                        await PopupNavigation.PopAllAsync();
                    }
                }
                else
                {
                    await PopupNavigation.PopAllAsync();
                    ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                }
            }
            else
            {
                // When offline no loading popup is pushed, so nothing is popped and the menu stays
                // open.
                ShareMemoryToast.ShortMessage("Please check your Internet Connectivity");
            }
            
        }

        /// <summary>
        /// Follows the same steps and result handling as DeleteTheEvent, but calls
        /// AlbumBAL.LeaveEvent with this user's ID, which is empty if "User_ID" was never stored.
        /// </summary>
        private async Task LeaveTheEvent(long albumID)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage());
                string data = await Task.Run(() => AlbumBAL.LeaveEvent(albumID.ToString(), _userID));

                if (!string.IsNullOrEmpty(data))
                {
                    if (data.Contains("not found"))
                    {
                        await PopupNavigation.PopAllAsync();
                        ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                    }
                    else
                    {
                        ShareMemoryToast.ShortMessage(data.Replace('"', ' '));
                        // The same flags as after a delete, so the code that reads them refreshes
                        // event details for this album in the same way.
                        GlobalConstants.CanExecuteGetEventDetails = true;
                        GlobalConstants.SelectedGlobalAlbumID = albumID;
                        await PopupNavigation.PopAllAsync();
                    }
                }
                else
                {
                    await PopupNavigation.PopAllAsync();
                    ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                }
            }
            else
            {
                ShareMemoryToast.ShortMessage("Please check your internet connection");
            }
        }
    }
}
