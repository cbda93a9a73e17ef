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

namespace BrilaDex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventDetailsPage : ContentPage
    {
        /// <summary>
        /// The event as listed at first, replaced by the service's copy (with its items and
        /// members) once that is loaded.
        /// </summary>
        AlbumModel selectedAlbum;
        bool _isFirstLoad = true;

        public EventDetailsPage(AlbumModel album)
        {
            InitializeComponent();
            selectedAlbum = album;
            Title = album.AlbumName;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Loads when first shown, and again when another page changed this event. A first
            // showing leaves the flag set: after an upload a new details page is shown for a moment
            // before the pages under it are popped back to the one that must reload.
            if (_isFirstLoad)
            {
                _isFirstLoad = false;
                GetEventDetails();
            }
            else if (GlobalConstants.CanExecuteGetEventDetails && GlobalConstants.SelectedGlobalAlbumID == selectedAlbum.AlbumID)
            {
                GlobalConstants.CanExecuteGetEventDetails = false;
                GetEventDetails();
            }
        }

        private async void GetEventDetails()
        {
            try
            {
                if (Application.Current.Properties.ContainsKey("Email"))
                {
                    string email = Application.Current.Properties["Email"] as string;
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage());
                        string strAlbumResult = await Task.Run(() => AlbumBAL.GetUserAlbumByAlbumID(selectedAlbum.AlbumID.ToString(), email));
                        await PopupNavigation.PopAllAsync(true);
                        if (!string.IsNullOrEmpty(strAlbumResult))
                        {
                            // "not found" means the event was deleted or left, so go back to the events.
                            if (strAlbumResult.Contains("not found"))
                            {
                                await Navigation.PopAsync();
                            }
                            else
                            {
                                selectedAlbum = JsonConvert.DeserializeObject<AlbumModel>(strAlbumResult);
                                Title = selectedAlbum.AlbumName;
                                bool hasItems = selectedAlbum.AlbumItems != null && selectedAlbum.AlbumItems.Count > 0;
                                lstAlbumItems.FlowItemsSource = selectedAlbum.AlbumItems;
                                lstAlbumItems.IsVisible = hasItems;
                                stackNoImagesVideos.IsVisible = !hasItems;
                            }
                        }
                        else
                        {
                            ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                        }
                    }
                    else
                    {
                        ShareMemoryToast.ShortMessage("Please check your internet connection");
                    }
                }
            }
            catch (Exception ex)
            {
                await PopupNavigation.PopAllAsync(true);
                ShareMemoryToast.ShortMessage(ex.Message);
            }
        }

        private async void Settings_Clicked(object sender, EventArgs e)
        {
            // A new menu each time, since the menu adds its choices on every appearance.
            AlbumSettingsPage albumSettingsPage = new AlbumSettingsPage(selectedAlbum);
            albumSettingsPage.Disappearing += AlbumSettingsPage_Disappearing;
            await PopupNavigation.PushAsync(albumSettingsPage);
        }

        private async void AlbumSettingsPage_Disappearing(object sender, EventArgs e)
        {
            ((Page)sender).Disappearing -= AlbumSettingsPage_Disappearing;
            // The menu's upload choice only raises this flag; the gallery opens from here.
            if (GlobalConstants.CanExecuteGallerySelection)
            {
                GlobalConstants.CanExecuteGallerySelection = false;
                await Navigation.PushAsync(new GalleryPage(selectedAlbum));
            }
            else if (GlobalConstants.CanExecuteGetEventDetails && GlobalConstants.SelectedGlobalAlbumID == selectedAlbum.AlbumID)
            {
                GlobalConstants.CanExecuteGetEventDetails = false;
                GetEventDetails();
            }
        }

        private async void lstAlbumItems_FlowItemTapped(object sender, ItemTappedEventArgs e)
        {
            var albumItem = e.Item as AlbumItemModel;
            if (albumItem != null)
            {
                selectedAlbum.Position = selectedAlbum.AlbumItems.IndexOf(albumItem);
                await Navigation.PushAsync(new AlbumImageViewPage(selectedAlbum, selectedAlbum.Position));
            }
        }
    }
}
