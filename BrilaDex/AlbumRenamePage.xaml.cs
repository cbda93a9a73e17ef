/*
 * Runs a popup for renaming an album. While the user types, the name is checked against the given
 * album list and a character counter is updated. The create button sends the trimmed name, the
 * stored user ID and the album ID to the album service. The result of the duplicate check is kept
 * in canUpdate, which the create handler reads before it sends anything. After any service call,
 * every popup is closed, including the loading popup pushed before the call.
 */
using BrilaDex.Helper;
using BrilaDex.Models;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaDex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlbumRenamePage
    {
        #region Global Variables
        /// <summary>
        /// Used only for the case-insensitive duplicate-name lookup in entEventName_TextChanged.
        /// </summary>
        List<AlbumModel> albumsList;
        int maxLength = 50;
        /// <summary>
        /// Starts true, so before any typing only the empty-text check guards the create button.
        /// </summary>
        bool canUpdate = true;
        long albumID;
        #endregion

        #region Constructor
        public AlbumRenamePage(List<AlbumModel> items, long albID)
        {
            InitializeComponent();
            albumsList = items;
            albumID = albID;

            entEventName.Text = string.Empty;
        }
        #endregion

        #region Events
        async void OnClose(object sender, EventArgs e)
        {
            await PopupNavigation.PopAsync();
        }

        protected override async Task OnAppearingAnimationEnd()
        {
            await base.OnAppearingAnimationEnd();
        }

        protected override async Task OnDisappearingAnimationBegin()
        {
            await base.OnDisappearingAnimationBegin();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            entEventName.Text = string.Empty;
            lblErrorMessage.Text = string.Empty;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }

        async void OnLogin(object sender, EventArgs e)
        {
            await Navigation.PopAllPopupAsync();
        }

        void OnCloseButtonTapped(object sender, EventArgs e)
        {
            CloseAllPopup();
        }


        async void OnCreateButtonTapped(object sender, EventArgs e)
        {
            // The Trim check rejects whitespace-only names; for example, "   " fails even though
            // its Length is 3.
            if (entEventName.Text.Trim() != "" && entEventName.Text.Length > 0 && canUpdate)
            {
                // Without a stored User_ID, no request is sent and only a toast is shown.
                if (Application.Current.Properties.ContainsKey("User_ID"))
                {
                    string userID = Application.Current.Properties["User_ID"] as string;
                    if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                    {
                        await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage());
                        // The service call runs on a worker thread through Task.Run, so the UI
                        // stays responsive while the loading popup shows.
                        string EventMessage = await Task.Run(() => { return ServiceAccess.AlbumBAL.UpdateAlbum(entEventName.Text.Trim(), userID, albumID); });
                        if (!string.IsNullOrEmpty(EventMessage))
                        {
                            // Success is recognised only by the reply containing "successfully".
                            // Any other non-empty reply shows the generic error, and an empty or
                            // null reply shows no toast at all.
                            if (EventMessage.Contains("successfully"))
                            {
                                GlobalConstants.CanExecuteGetEventDetails = true;
                                GlobalConstants.SelectedGlobalAlbumID = albumID;
                                // Double quotes in the reply are replaced by spaces before it is
                                // shown, so a quoted reply displays with a blank at each end.
                                CustomControls.ShareMemoryToast.ShortMessage(EventMessage.Replace('"', ' '));
                            }
                            else
                            {
                                CustomControls.ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                            }
                        }

                        // Reached whether the call succeeded or not, and it also removes the
                        // LoadingPage pushed above.
                        CloseAllPopup();
                    }
                    else
                    {
                        CustomControls.ShareMemoryToast.ShortMessage("Please check your internet connection");
                    }
                }
                else
                {
                    CustomControls.ShareMemoryToast.ShortMessage("Please enter event name");
                }
            }
            else
            {
                CustomControls.ShareMemoryToast.ShortMessage("Please enter valid event name");
            }
        }
        #endregion

        #region Overridden Methods
        protected override bool OnBackgroundClicked()
        {
            CloseAllPopup();
            // Returns false so the base popup does not close itself; closing is left to
            // CloseAllPopup.
            return false;
        }
        #endregion

        #region Private Methods
        async void CloseAllPopup()
        {
            await Navigation.PopAllPopupAsync();
        }
        #endregion

        private void entEventName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(entEventName.Text) && entEventName.Text.Length > 0)
            {
                // Text over 50 characters is reverted to the previous value, which raises this
                // handler again with the old text. For example, typing a 51st character restores
                // the 50-character text.
                if (entEventName.Text.Length <= maxLength)
                {
                    // Both sides are lowercased, but only the typed text is trimmed. So " Trip"
                    // matches an album named "trip".
                    AlbumModel model = albumsList.Find(a => a.AlbumName.ToLower() == entEventName.Text.ToLower().Trim());
                    if (model != null)
                    {
                        canUpdate = false;
                        lblErrorMessage.Text = "Event with this name exists";
                    }
                    else
                    {
                        canUpdate = true;
                        lblErrorMessage.Text = string.Empty;
                    }

                    // The counter shows the untrimmed length, so trailing spaces count toward the
                    // 50.
                    lblMaxLength.Text = string.Format("Max Characters: {0}/{1}", entEventName.Text.Length, maxLength);
                }
                else
                {
                    entEventName.Text = e.OldTextValue;
                }
            }
            else
            {
                // Empty text resets only the counter; canUpdate and the error label keep their
                // last values.
                lblMaxLength.Text = string.Format("Max Characters: 0/{0}", maxLength);
            }
        }
    }
}
