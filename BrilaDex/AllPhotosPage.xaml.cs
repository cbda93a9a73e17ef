/*
 * Lets the user pick up to ten files from a folder's paths and upload them to an album. The
 * constructor wraps each path of the given Fold in a PhotoDetails, OnAppearing binds that list to
 * the flow list, and each tap toggles an item while the shared totalSelection counter and
 * selectPhotos list track the picks. The Done toolbar handler passes the picks to
 * ProcessFilesUpload. That method shows a loading popup, posts every file in one multipart request
 * and, on an OK reply, swaps the top pages for the album's details page. Errors at each stage are
 * shown as short toasts.
 */
using DLToolkit.Forms.Controls;
using BrilaDex.Models;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrilaDex.Helper;
using System.IO;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;

namespace BrilaDex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AllPhotosPage : ContentPage
    {
        /// <summary>
        /// photos holds every item shown in the list, and selectPhotos holds the picked ones in tap
        /// order.
        /// </summary>
        List<PhotoDetails> photos = new List<PhotoDetails>();
        List<PhotoDetails> selectPhotos = new List<PhotoDetails>();
        /// <summary>
        /// The tap handler keeps this count in step with selectPhotos. It enforces the cap of ten
        /// and gates the Done button.
        /// </summary>
        public int totalSelection;
        private AlbumModel selectedAlbum;

        public AllPhotosPage(Fold item, AlbumModel selectedAlbum)
        {
            InitializeComponent();
            try
            {
                // Each path becomes an unselected item. If this loop throws, the catch only toasts
                // the message, so the title and selectedAlbum stay unset.
                foreach(string o in item.items)
                {
                    photos.Add(new PhotoDetails { filePath = o });
                }
                CustomControls.ShareMemoryToast.ShortMessage("Select max 10 items");
                this.Title = "Select photos";
                this.selectedAlbum = selectedAlbum;
            }
            catch (Exception ex)
            {
                CustomControls.ShareMemoryToast.ShortMessage(ex.Message);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // This runs on every appearance, but the same list object is rebound, so selection
                // flags survive a return to the page.
                BindingContext = this;
                PhotosList.FlowItemsSource = photos;
            }
            catch (Exception ex)
            {
                CustomControls.ShareMemoryToast.ShortMessage(ex.Message);
            }
        }
        private void PhotosList_FlowItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                var photo = e.Item as PhotoDetails;
                // A tap toggles the item: unselected items are added while under the cap, and
                // selected ones are removed.
                if (photo.IsSelected == false)
                {
                    // With ten already picked, an eleventh tap shows only a toast and leaves the
                    // item unselected.
                    if(totalSelection < 10)
                    {
                        photo.IsSelected = true;
                        selectPhotos.Add(photo);
                        totalSelection = totalSelection + 1;
                        this.Title = totalSelection.ToString() + " Selected";
                    }
                    else
                    {
                        CustomControls.ShareMemoryToast.ShortMessage("Maximum photos selected");
                    }
                }
                else
                {
                    photo.IsSelected = false;
                    // Removal matches on FilePath, so if two picks share a path, the first one in
                    // selectPhotos is removed.
                    var foldTemp = (from o in selectPhotos where o.FilePath == photo.FilePath select o).FirstOrDefault();
                    selectPhotos.Remove(foldTemp);
                    totalSelection = totalSelection - 1;
                    this.Title = totalSelection.ToString() + " Selected";
                }
            }
            catch (Exception ex)
            {
                CustomControls.ShareMemoryToast.ShortMessage(ex.Message);
            }
        }

        private void tbDone_Clicked(object sender, EventArgs e)
        {
            try
            {
                if(totalSelection == 0)
                {
                    CustomControls.ShareMemoryToast.ShortMessage("Please select atleast one image to proceed");
                }
                else
                {
                    // The call is not awaited because the method is async void, so its failures
                    // are handled by its own catch rather than the one here.
                    ProcessFilesUpload(selectPhotos);
                }
            }
            catch (Exception ex)
            {
                CustomControls.ShareMemoryToast.ShortMessage(ex.Message);
            }
        }

        private async void ProcessFilesUpload(List<PhotoDetails> images)
        {
            // The loading popup is pushed before the try, and both exit paths below clear it with
            // PopAllAsync.
            await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage(), true);
            try
            {
                if (images != null && images.Count() > 0)
                {
                    using (var client = new HttpClient())
                    {
                        using (var content = new MultipartFormDataContent())
                        {
                            client.BaseAddress = new Uri(Helper.GlobalConstants.ServiceURL4);

                            // The as cast gives null when the property holds no string, and
                            // String.Format then writes an empty userId into the query.
                            var userID = Application.Current.Properties["User_ID"] as string;
                            var albumID = selectedAlbum.AlbumID;

                            foreach (var o in images)
                            {
                                // A fresh GUID per file keeps names distinct within one request.
                                Guid guid = Guid.NewGuid();
                                var fileContent = new ByteArrayContent(File.ReadAllBytes(o.FilePath));
                                string fileName = string.Empty;
                                // Images are renamed by a substring check, not by the true
                                // extension: for album 7, "IMG.PNG" lowercases to contain ".png"
                                // and becomes "7_<guid>.jpg", while any other path gets ".mp4".
                                if (o.FilePath.ToLower().Contains(".png") || o.FilePath.ToLower().Contains(".jpg") || o.FilePath.ToLower().Contains(".gif") || o.FilePath.ToLower().Contains(".bmp") || o.FilePath.ToLower().Contains(".jpeg"))
                                {
                                    fileName = string.Format("{0}_{1}.jpg", albumID, guid.ToString());
                                }
                                else
                                {
                                    fileName = string.Format("{0}_{1}.mp4", albumID, guid.ToString());
                                }
                                //HTTP content
                                fileContent.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment")
                                {
                                    FileName =
                                    fileName
                                };

                                // Each part is added without a form field name, so the server gets
                                // the file name only from the content-disposition header.
                                content.Add(fileContent);
                            }

                            var result = await client.PostAsync(String.Format("/api/Upload/UploadImagesVideosBasedOnUserData?userId={0}&albumId={1}", userID, albumID), content);
                            // Any other status leaves the page stack as it is, but the loading
                            // popup is still removed below.
                            if (result.StatusCode == System.Net.HttpStatusCode.OK)
                            {
                                var htmlResponse = await result.Content.ReadAsStringAsync();
                                // A reply that does not parse as a list of AlbumItemModel throws
                                // into the catch, so no page is popped.
                                var responseObject = JsonConvert.DeserializeObject<List<AlbumItemModel>>(htmlResponse);
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await this.Navigation.PopAsync();
                                });
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await this.Navigation.PopAsync();
                                });
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await this.Navigation.PopAsync();
                                });
                                // Both globals are set now, before the queued push runs on the
                                // main thread.
                                GlobalConstants.CanExecuteGetEventDetails = true;
                                GlobalConstants.SelectedGlobalAlbumID = selectedAlbum.AlbumID;
                                // Posted after the three pops, so the new details page comes after
                                // them and is not popped.
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await this.Navigation.PushAsync(new EventDetailsPage(selectedAlbum));
                                });
                            }
                            Console.WriteLine(result.StatusCode);
                            Console.ReadLine();
                        }
                    }
                }

                // This removes the loading popup on the success path and also when no images were
                // passed.
                await PopupNavigation.PopAllAsync();
            }
            catch (Exception ex)
            {
                CustomControls.ShareMemoryToast.ShortMessage(ex.Message);
                // The popup is cleared here too, so a failed upload does not leave the loading
                // page over the screen.
                await PopupNavigation.PopAllAsync();
            }
        }
    }
}
