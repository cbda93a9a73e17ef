/*
 * Shows the signed-in user's notifications, newest first, in a pull-to-refresh list. On appearing,
 * it binds any JSON list cached in Application.Current.Properties. It then fetches fresh data from
 * NotificationBAL off the UI thread and, on success, rebinds the list and rewrites that cache.
 * Pull-to-refresh runs the same fetch without the loading popup, signalled through the shared
 * isShowLoading flag, which the fetch resets afterwards. The clear handler asks the server to
 * delete the user's notifications and, on a "not found" reply, empties both the list and the
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CarouselView.FormsPlugin.Abstractions;
using BrilaDex.CustomControls;
using Plugin.Connectivity;
using BrilaDex.Models;
using BrilaDex.ServiceAccess;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaDex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationPage : ContentPage
    {
        /// <summary>
        /// Bound as the empty source after a clear; the other paths bind a sorted sequence built
        /// from the deserialized JSON instead.
        /// </summary>
        List<NotificationsModel> notificationsList = new List<NotificationsModel>();
        /// <summary>
        /// Holds the id last read from the User_ID property; Clear_Clicked sends it, so it stays
        /// empty until OnAppearing or a refresh has set it.
        /// </summary>
        string _UserId = "";
        public NotificationPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The cached JSON is bound first so the list has content before the fetch below
            // finishes; the empty string that a clear stores skips this step.
            if (Application.Current.Properties.ContainsKey("UserNotificationsData"))
            {
                string data = Application.Current.Properties["UserNotificationsData"] as string;
                if (data != null && data.Length > 0)
                {
                    List<NotificationsModel> notifications =
                        JsonConvert.DeserializeObject<List<NotificationsModel>>(data);
                    // Sorts by NotificationID descending, so IDs 3, 7, 5 are shown as 7, 5, 3.
                    lstView.ItemsSource = notifications.OrderByDescending(n => n.NotificationID);
                    stackNoEvents.IsVisible = false;
                }
            }

            if (Application.Current.Properties.ContainsKey("User_ID"))
            {
                string userId = Application.Current.Properties["User_ID"] as string;
                _UserId = userId;
                if (userId != null && userId.Length > 0)
                {
                    GetUserNotifications(userId);
                }
            }
        }

        /// <summary>
        /// Declared async void, so callers neither await it nor see its exceptions; every failure
        /// is caught here and shown as a toast.
        /// </summary>
        private async void GetUserNotifications(string userID)
        {
            try
            {
                // This is false only when the call comes from pull-to-refresh, where the list
                // shows its own refresh indicator instead of the popup.
                if (isShowLoading)
                {
                    await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage(), true);
                }
                if (CrossConnectivity.Current.IsConnected)
                {
                    var Data = await Task.Run(() => NotificationBAL.GetUserNotifications(userID));
                    // An empty reply, or one containing "not found", leaves the list, the cache
                    // and stackNoEvents exactly as they were.
                    if (!string.IsNullOrEmpty(Data) && !Data.Contains("not found"))
                    {
                        await PopupNavigation.PopAllAsync(true);
                        List<NotificationsModel> notifications =
                            JsonConvert.DeserializeObject<List<NotificationsModel>>(Data);
                        lstView.ItemsSource = notifications.OrderByDescending(n => n.NotificationID);
                        stackNoEvents.IsVisible = false;
                        // Stores the raw JSON so the next OnAppearing can bind it before fetching
                        // again.
                        Application.Current.Properties["UserNotificationsData"] = Data;
                    }
                }
                else
                {
                    await PopupNavigation.PopAllAsync(true);
                    ShareMemoryToast.ShortMessage(
                        "Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                }
                // Runs on every path that does not throw, so the popup also closes after an empty
                // or "not found" reply, which the branches above leave open.
                await PopupNavigation.PopAllAsync(true);
            }
            catch (Exception Ex)
            {
                await PopupNavigation.PopAllAsync(true);
                ShareMemoryToast.ShortMessage(
                    "Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
            }
            // Resets the flag so the next call from OnAppearing shows the popup again, and stops
            // the pull-to-refresh indicator whichever path was taken.
            isShowLoading = true;
            lstView.EndRefresh();
        }

        async void Clear_Clicked(object sender, EventArgs e)
        {
            try
            {
                await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage(), true);
                if (CrossConnectivity.Current.IsConnected)
                {
                    // Sends the cached _UserId instead of reading User_ID again.
                    var Data = await Task.Run(() => NotificationBAL.DeleteUserNotifications(_UserId));
                    if (!string.IsNullOrEmpty(Data))
                    {
                        // Only a "not found" reply empties the list and cache; any other non-empty
                        // reply closes the popup and is shown as the server wrote it.
                        if (Data.Contains("not found"))
                        {
                            await PopupNavigation.PopAllAsync(true);
                            notificationsList = new List<NotificationsModel>();
                            lstView.ItemsSource = notificationsList;
                            stackNoEvents.IsVisible = true;
                            Application.Current.Properties["UserNotificationsData"] = "";
                        }
                        else
                        {
                            await PopupNavigation.PopAllAsync(true);
                            // Double quotes are replaced with spaces, so a reply of "Deleted"
                            // wrapped in quotes is shown as " Deleted ".
                            ShareMemoryToast.ShortMessage(Data.Replace('"', ' '));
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
                    ShareMemoryToast.ShortMessage(
                        "Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                }
            }
            catch (Exception Ex)
            {
                await PopupNavigation.PopAllAsync(true);
                // Shows the exception's own message, unlike the fetch, which always shows the
                // generic connection text.
                ShareMemoryToast.ShortMessage(Ex.Message);
            }
        }

        /// <summary>
        /// Shared between the refresh handler, which clears it, and GetUserNotifications, which
        /// sets it back after each call.
        /// </summary>
        bool isShowLoading = true;
        private void lstView_Refreshing(object sender, EventArgs e)
        {
            if (Xamarin.Forms.Application.Current.Properties.ContainsKey("User_ID"))
            {
                // Cleared before the fetch starts so that no popup is pushed over the list's
                // refresh indicator.
                isShowLoading = false;
                var userId = Xamarin.Forms.Application.Current.Properties["User_ID"] as string;
                _UserId = userId;
                if (userId != null && userId.Length > 0)
                {
                    GetUserNotifications(userId);
                }
            }
        }
    }
}
