/*
 * Shows the members an album is shared with and lets the user remove one by tapping that member's
 * image. The tap handler checks connectivity and the member's CanDelete flag, stores the member's
 * user ID in _userID and asks for confirmation before calling DeleteUser. DeleteUser shows a
 * loading popup and runs AlbumBAL.LeaveEvent on a worker thread. It then classifies the returned
 * string by substring, and on success updates the bound SharedUsers list and global album flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ImageCircle.Forms.Plugin.Abstractions;
using Plugin.Connectivity;
using BrilaDex.Models;
using BrilaDex.ServiceAccess;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Extensions;
using BrilaDex.Helper;
using BrilaDex.CustomControls;

namespace BrilaDex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlbumSharedMembersPage : ContentPage
    {
        AlbumModel selectedItem;
        /// <summary>
        /// Written by the tap handler before DeleteUser runs; both the server call and the list
        /// removal read it, so it must be assigned first.
        /// </summary>
        string _userID = "";

        public AlbumSharedMembersPage(AlbumModel item)
        {
            InitializeComponent ();
            selectedItem = item;
            Title = "Members";
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Rebound on every appearance to the album given to the constructor, so the XAML
            // member list reflects selectedItem.SharedUsers.
            this.BindingContext = selectedItem;
        }

        async void TapGestureRecognizer_DeleteMember(object sender, EventArgs e)
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    // If the sender is not an Image or its context is not a SharedAlbumPersons,
                    // the next line throws and the catch shows the server-error toast.
                    var selectedMember = (sender as Image)?.BindingContext as SharedAlbumPersons;
                    _userID = selectedMember.UserId;

                    // Members whose CanDelete is false get no prompt and nothing happens.
                    if (selectedMember.CanDelete)
                    {
                        var answer = await DisplayAlert("Confirm", "Do you want to delete " + selectedMember.Name + " from " + selectedItem.AlbumName + " ", "Yes", "No");
                        if (answer)
                        {
                            await DeleteUser(selectedItem.AlbumID);
                        }
                    }
                }
                else
                {
                    ShareMemoryToast.ShortMessage("Please check your Internet Connectivity");
                }

            }
            catch (Exception)
            {
                ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
            }
        }

        private async Task DeleteUser(long albumID)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                // Every server-result branch below pops all popups before its toast, so this
                // loader never stays on screen once a result comes back.
                await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage());
                // Keeps the UI thread free; the string returned is inspected only by substring
                // matching.
                var result = await Task.Run(() =>
                {
                    return AlbumBAL.LeaveEvent(albumID.ToString(), _userID);
                });

                if (!string.IsNullOrEmpty(result))
                {
                    // The "not found" check runs before the success text is tested.
                    if (result.Contains("not found"))
                    {
                        await PopupNavigation.PopAllAsync();
                        ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                    }
                    else if (result.Contains("You have successfully leaved the event"))
                    {
                        await PopupNavigation.PopAllAsync();
                        // Removal is by the user ID captured at tap time; a null match leaves the
                        // list unchanged and the toast without a name.
                        SharedAlbumPersons itemToRemove = selectedItem.SharedUsers.FirstOrDefault(o => o.UserId == _userID);
                        selectedItem.SharedUsers.Remove(itemToRemove);
                        ShareMemoryToast.ShortMessage("You have successfully removed the " + itemToRemove?.Name);
                        // Set only after a successful removal, recording this album's ID.
                        GlobalConstants.CanExecuteGetEventDetails = true;
                        GlobalConstants.SelectedGlobalAlbumID = albumID;
                    }
                    else
                    {
                        await PopupNavigation.PopAllAsync();
                        // Any other reply is shown as-is with double quotes turned into spaces, so
                        // "\"Denied\"" becomes " Denied ".
                        ShareMemoryToast.ShortMessage(result.Replace('"', ' '));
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
                ShareMemoryToast.ShortMessage("Please check your Internet Connectivity");
            }

        }
    }
}
