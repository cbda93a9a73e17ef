/*
 * Shows one album's items in a carousel and lets the user share, download, delete or set as cover
 * the item on screen. The constructor binds the album's item list and start position. Carousel
 * events then keep selectedAlbumItem current, and each position change rebuilds the toolbar to fit
 * that item. Delete and cover actions show a loading popup, call AlbumBAL on a worker thread, then
 * close every popup and toast the outcome. Downloads go through CrossDownloadManager and are
 * polled on a worker thread until IsDownloading reports an end state.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using BrilaDex.Interfaces;
using BrilaDex.Models;
using BrilaDex.Helper;
using BrilaDex.ServiceAccess;
using BrilaDex.CustomControls;
using Plugin.Connectivity;
using Plugin.DownloadManager;
using System.Linq;
using System.Collections.Generic;
using Plugin.DownloadManager.Abstractions;
using Rg.Plugins.Popup.Services;
using CarouselView.FormsPlugin.Abstractions;

namespace BrilaDex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlbumImageViewPage : ContentPage
    {
        private AlbumModel selectedItem;
        /// <summary>
        /// Starts as an empty model so the toolbar handlers have an object before any carousel
        /// event sets the current item. Each selection replaces it rather than changing it.
        /// </summary>
        private AlbumItemModel selectedAlbumItem = new AlbumItemModel();
        /// <summary>
        /// Starts from the album's AlbumItemsCount and drops by one per successful delete; reaching
        /// zero closes the page.
        /// </summary>
        int itemsCount;
        int position;
        bool isDownloading = true;
        /// <summary>
        /// Holds the most recent download created by DownloadFile. AbortDownloading acts on this
        /// one, so starting a second download changes what abort targets.
        /// </summary>
        public IDownloadFile File;

        public AlbumImageViewPage(AlbumModel item, int position)
        {
            InitializeComponent();
            selectedItem = item;
            this.position = position;
            BindingContext = selectedItem;
            CarouselAlbumItems.ItemsSource = selectedItem.AlbumItems;
            // Opens the carousel at the tapped item; for example, position 2 shows the third entry
            // of AlbumItems.
            CarouselAlbumItems.Position = position;
            itemsCount = selectedItem.AlbumItemsCount;
            Title = item.AlbumName;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        /// <summary>
        /// Sends the image path for images and the video path for videos; an item flagged as
        /// neither sends nothing.
        /// </summary>
        private void Share_Clicked(object sender, EventArgs e)
        {
            if (selectedAlbumItem.IsImage)
            {
                DependencyService.Get<IReferralService>().SendReferral(selectedAlbumItem.AlbumItemPath);
            }
            else if (selectedAlbumItem.IsVideo)
            {
                DependencyService.Get<IReferralService>().SendReferral(selectedAlbumItem.AlbumVideoPath);
            }
        }

        /// <summary>
        /// Deletes the current item on the server, then removes it locally. Every outcome,
        /// including an exception, closes all popups (the loading one among them) before toasting.
        /// </summary>
        private async void Delete_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage()).ConfigureAwait(true);
                    var result = await Task.Run(() => AlbumBAL.DeleteAlbumItem(selectedAlbumItem.AlbumItemID.ToString()));
                    if (!String.IsNullOrEmpty(result))
                    {
                        // Any reply containing "not found" counts as a failure and gets the
                        // generic connection message rather than the server text.
                        if (result.Contains("not found"))
                        {
                            await Rg.Plugins.Popup.Services.PopupNavigation.PopAllAsync(true);
                            ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                        }
                        else
                        {
                            await Rg.Plugins.Popup.Services.PopupNavigation.PopAllAsync(true);
                            itemsCount -= 1;
                            // The position is set to the item's index before removal, so the
                            // carousel keeps the same slot. With items A, B, C and B deleted,
                            // index 1 is kept and C then fills it.
                            CarouselAlbumItems.Position = selectedItem.AlbumItems.IndexOf(selectedAlbumItem);
                            selectedItem.AlbumItems.Remove(selectedAlbumItem);
                            // Shared GlobalConstants record that event details may be fetched
                            // again and for which album; the cover photo handler sets the same
                            // pair.
                            GlobalConstants.CanExecuteGetEventDetails = true;
                            GlobalConstants.SelectedGlobalAlbumID = selectedItem.AlbumID;
                            // Double quotes in the reply become spaces, so a quoted reply is shown
                            // padded with a space on each side.
                            ShareMemoryToast.ShortMessage(result.Replace('"', ' '));
                            if (itemsCount == 0)
                            {
                                // The pop is posted to the main thread so that deleting the last
                                // item leaves the viewer instead of showing an empty carousel.
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await Navigation.PopAsync();
                                });
                            }
                        }
                    }
                    else
                    {
                        await Rg.Plugins.Popup.Services.PopupNavigation.PopAllAsync(true);
                        ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                    }
                }
                else
                {
                    await Rg.Plugins.Popup.Services.PopupNavigation.PopAllAsync(true);
                    ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                }
            }
            catch (Exception ex)
            {
                await Rg.Plugins.Popup.Services.PopupNavigation.PopAllAsync(true);
                ShareMemoryToast.ShortMessage(ex.Message);
            }
        }

        private void CarouselAlbumItems_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                // The as-cast yields null, not an exception, if the selected object is not an
                // AlbumItemModel.
                selectedAlbumItem = e.SelectedItem as AlbumItemModel;
            }
            catch (Exception ex)
            {
                ShareMemoryToast.ShortMessage(ex.Message);
            }
        }

        /// <summary>
        /// Anything not flagged as an image is downloaded from its video path. DownloadFile is
        /// async void, so this handler returns at once and the download's result is toasted later.
        /// </summary>
        private void Download_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    string URLToDownload = "";
                    if (selectedAlbumItem.IsImage)
                    {
                        URLToDownload = selectedAlbumItem.AlbumItemPath;
                    }
                    else
                    {
                        URLToDownload = selectedAlbumItem.AlbumVideoPath;
                    }
                    DownloadFile(URLToDownload);
                }
                else
                {
                    ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Downloads the file.
        /// </summary>
        /// <param name="FileName">The address of the file to download.</param>
        public async void DownloadFile(string FileName)
        {
            try
            {
                // Yields first so the click handler that called this returns before the download
                // work is scheduled.
                await Task.Yield();
                // The download is started and then polled on a worker thread, so the awaiting
                // caller resumes only once the file leaves the in-progress states; a failed or
                // canceled download ends in the catch's toast.
                await Task.Run(() =>
                                   {
                                       var downloadManager = CrossDownloadManager.Current;
                                       var file = this.File = downloadManager.CreateDownloadFile(FileName);
                                       downloadManager.Start(file, true);
                                       var isDownloading = true;
                                       while (isDownloading)
                                       {
                                           // Checks again with no wait between checks; a PAUSED
                                           // file keeps this loop running until it resumes or
                                           // ends.
                                           isDownloading = this.IsDownloading(file);
                                           
                                       }
                                       // Reached only once the status is COMPLETED, FAILED or
                                       // CANCELED. The status name put in the exception is not
                                       // shown, because the catch ignores the exception.
                                       if (file.Status != DownloadFileStatus.COMPLETED)
                                           throw new InvalidOperationException(file.Status.ToString());
                                   });

                ShareMemoryToast.ShortMessage("Download Completed");
            }
            catch
            {
                ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
            }
        }

        /// <summary>
        /// Aborts the downloading.
        /// </summary>
        public void AbortDownloading()
        {
            // Aborts only the file stored in File by the latest DownloadFile call.
            CrossDownloadManager.Current.Abort(this.File);
        }

        /// <summary>
        /// Determines whether the specified file is being downloaded.
        /// </summary>
        /// <param name="File">The file.</param>
        /// <returns>A value indicating whether the specified file is being dowloaded.</returns>
        public bool IsDownloading(IDownloadFile File)
        {
            // A null file counts as not downloading, so a polling loop given null ends at once.
            if (File == null)
            {
                return false;
            }

            switch (File.Status)
            {
                // Paused files count as in progress along with the start and running states, so
                // callers keep waiting on them.
                case DownloadFileStatus.INITIALIZED:
                case DownloadFileStatus.PAUSED:
                case DownloadFileStatus.PENDING:
                case DownloadFileStatus.RUNNING:
                    return true;

                case DownloadFileStatus.COMPLETED:
                case DownloadFileStatus.FAILED:
                case DownloadFileStatus.CANCELED:
                    break;
                default:
                    // Any status outside the seven listed throws rather than being treated as
                    // finished; inside DownloadFile that lands in its catch and its toast.
                    throw new ArgumentOutOfRangeException();
            }

            return false;
        }

        /// <summary>
        /// Position changes, not ItemSelected, drive the toolbar, so only this handler keeps the
        /// toolbar buttons in step with the visible item.
        /// </summary>
        private void CarouselAlbumItems_PositionSelected(object sender, PositionSelectedEventArgs e)
        { 
            try
            {
                // An index outside AlbumItems throws and is swallowed here, leaving the previous
                // item and toolbar in place.
                selectedAlbumItem = selectedItem.AlbumItems[e.NewValue];
                ProcessTheToolbarDisplay(selectedAlbumItem.CanDelete);
            }
            catch (Exception)
            {
            }            
        }

        /// <summary>
        /// Clears and rebuilds the toolbar each time so buttons from the prior selection do not
        /// pile up. The order is Delete when allowed, then Download and Share always, then Set for
        /// images only.
        /// </summary>
        private void ProcessTheToolbarDisplay(bool canDelete)
        {
            ToolbarItems.Clear();
            if (canDelete)
            {
                var toolBarDelete = new ToolbarItem
                {
                    Text = "Delete",
                    Icon = new FileImageSource { File = "deleteicon" },
                    Order = ToolbarItemOrder.Primary
                };

                toolBarDelete.Clicked += Delete_Clicked;

                ToolbarItems.Add(toolBarDelete);
            }

            var toolbar = new ToolbarItem
            {
                Text = "Download",
                Icon = new FileImageSource { File = "downloadicon" },
                Order = ToolbarItemOrder.Primary
            };

            toolbar.Clicked += Download_Clicked;

            ToolbarItems.Add(toolbar);

            var toolBarShare = new ToolbarItem
            {
                Text = "Share",
                Icon = new FileImageSource { File = "shareicon" },
                Order = ToolbarItemOrder.Primary
            };

            toolBarShare.Clicked += Share_Clicked;

            ToolbarItems.Add(toolBarShare);

            // Reads the field, not a parameter, so selectedAlbumItem must already hold the new
            // item when this runs, as the position handler ensures.
            if(selectedAlbumItem.IsImage)
            {
                var toolSet = new ToolbarItem
                {
                    Text = "Set",
                    Icon = new FileImageSource { File = "photoselectmark" },
                    Order = ToolbarItemOrder.Primary
                };

                toolSet.Clicked += SetToolbarItem_Clicked;

                ToolbarItems.Add(toolSet);
            }
        }

        /// <summary>
        /// Asks for confirmation, then asks AlbumBAL to make the current item the album's cover
        /// photo; choosing No does nothing.
        /// </summary>
        private async void SetToolbarItem_Clicked(object sender, EventArgs e)
        {
            bool result = await DisplayAlert("Confirm", "Do you want to set this image as cover photo of the event?", "Yes", "No");
            if(result)
            {
                try
                {
                    string response;
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        // Both values come from the app's stored properties. A missing key throws
                        // here, before the loading popup is pushed, and the catch then shows the
                        // exception message.
                        string UpdatedBy = App.Current.Properties["UserDisplayName"] as string;
                        string Userid = App.Current.Properties["User_ID"] as string;
                        await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage()).ConfigureAwait(true);
                        response = await Task.Run(() => AlbumBAL.SetAlbumCoverPhoto(selectedAlbumItem.AlbumID.ToString(), selectedAlbumItem.AlbumItemID.ToString(), UpdatedBy, Userid));
                        if (!String.IsNullOrEmpty(response))
                        {
                            // Only a reply containing "Successfully" counts as success; any other
                            // text gets the generic connection message.
                            if (response.Contains("Successfully"))
                            {
                                await PopupNavigation.PopAllAsync(true);
                                ShareMemoryToast.ShortMessage("Successfully changed the cover photo");
                                GlobalConstants.CanExecuteGetEventDetails = true;
                                GlobalConstants.SelectedGlobalAlbumID = selectedItem.AlbumID;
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
                    else
                    {
                        await PopupNavigation.PopAllAsync(true);
                        ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                    }
                }
                catch(Exception ex)
                {
                    await PopupNavigation.PopAllAsync(true);
                    ShareMemoryToast.ShortMessage(ex.Message);
                }
            }
        }
    }
}
