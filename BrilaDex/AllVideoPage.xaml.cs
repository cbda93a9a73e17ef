/*
 * Builds a video picker from the file paths in a Fold, lets the user toggle up to ten entries, and
 * uploads the chosen files to the selected album in one multipart POST. The constructor turns each
 * path into a PhotoDetails entry, and OnAppearing binds those entries to the list. The tap handler
 * keeps selectedVideos, totalSelection and the page Title in step. The Done button starts the
 * upload. The upload shows a loading popup, posts every file, and on an OK response backs out of
 * the page stack and opens the album's details page.
 */
using DLToolkit.Forms.Controls;
using BrilaDex.CustomControls;
using BrilaDex.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaDex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AllVideoPage : ContentPage
    {
        /// <summary>
        /// Count of chosen entries; the tap handler changes it together with selectedVideos, and it
        /// never rises above 10.
        /// </summary>
        public int totalSelection = 0;
        List<PhotoDetails> videos = new List<PhotoDetails>();
        List<PhotoDetails> selectedVideos = new List<PhotoDetails>();
        AlbumModel selectedAlbum;

        /// <summary>
        /// Each entry of item.items is treated as a file path string; selectedAlbum later supplies
        /// the AlbumID used in the upload and the page opened after it.
        /// </summary>
        public AllVideoPage(Fold item, AlbumModel selectedAlbum)
        {
            InitializeComponent();

            try
            {
                foreach (var videoObj in item.items)
                {
                    // Reversing the path, keeping the text before the first '/', and reversing
                    // back yields the part after the last '/': "/dcim/a.mp4" becomes
                    // "4pm.a/micd/", then "4pm.a", then "a.mp4"; a path with no '/' is kept whole.
                    var pathChars = videoObj.ToCharArray();
                    Array.Reverse(pathChars);
                    var fileName = new string(pathChars);
                    fileName = fileName.Split('/')[0];

                    var fileNameChars = fileName.ToCharArray();
                    Array.Reverse(fileNameChars);

                    fileName = new string(fileNameChars);
                    fileName = fileName.Trim();
                    videos.Add(new PhotoDetails { filePath = videoObj, fileName = fileName });
                }

                ShareMemoryToast.ShortMessage("Select max 10 items");
                Title = "Select Video";
                this.selectedAlbum = selectedAlbum;
            }
            catch (Exception err)
            {
                ShareMemoryToast.ShortMessage(err.Message);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                BindingContext = this;
                // The source is reassigned on every appearance, so returning to this page rebinds
                // the same entries.
                VideoList.FlowItemsSource = videos;
            }
            catch (Exception err)
            {
                ShareMemoryToast.ShortMessage(err.Message);
            }
        }

        private void VideoList_FlowItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                var item = e.Item as PhotoDetails;

                // A tap toggles the entry: a new selection is refused once ten are chosen, while
                // deselecting is allowed at any time.
                if (!item.IsSelected)
                {
                    if (totalSelection < 10)
                    {
                        item.IsSelected = true;
                        selectedVideos.Add(item);
                        totalSelection = totalSelection + 1;

                        Title = totalSelection.ToString() + " Selected";
                    }
                    else
                    {
                        ShareMemoryToast.ShortMessage("Maximum photos selected");
                    }
                }
                else
                {
                    item.IsSelected = false;

                    // The selected entry is matched by FilePath rather than by reference; after
                    // three picks and one removal the Title reads "2 Selected".
                    var deselect = selectedVideos.FirstOrDefault(o => o.FilePath == item.FilePath);
                    selectedVideos.Remove(deselect);

                    totalSelection = totalSelection - 1;

                    Title = totalSelection.ToString() + " Selected";
                }
            }
            catch (Exception err)
            {
                ShareMemoryToast.ShortMessage(err.Message);
            }
        }

        private void tbDone_Clicked(object sender, EventArgs e)
        {
            try
            {
                // With nothing chosen no upload starts; only the toast is shown.
                if (this.totalSelection == 0)
                {
                    ShareMemoryToast.ShortMessage("Please select atleast one image to proceed");
                }
                else
                {
                    // The call is not awaited, so this handler returns at once and the upload
                    // reports its own errors through its own catch.
                    ProcessFilesUpload(selectedVideos);
                }
            }
            catch (Exception err)
            {
                ShareMemoryToast.ShortMessage(err.Message);
            }
        }

        private async void ProcessFilesUpload(List<PhotoDetails> images)
        {
            // The loading popup is pushed before the try block and is dismissed at the end of the
            // method.
            await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage());

            try
            {
                if (images != null && images.Count() > 0)
                {
                    using (var client = new HttpClient())
                    {
                        using (var content = new MultipartFormDataContent())
                        {
                            client.BaseAddress = new Uri(Helper.GlobalConstants.ServiceURL4);

                            string userId = Application.Current.Properties["User_ID"] as string;
                            long selectedAlbumId = this.selectedAlbum.AlbumID;

                            foreach (var item in images)
                            {
                                // A fresh GUID per file gives each upload a distinct name of the
                                // form "albumId_guid.ext".
                                Guid newFileGuid = Guid.NewGuid();

                                // The whole file is read into memory before it is added to the
                                // request.
                                var fileContent = new ByteArrayContent(System.IO.File.ReadAllBytes(item.FilePath));

                                string newFileName = string.Empty;
                                // The extension test looks for the text anywhere in the lowercased
                                // path. Image extensions are renamed to .jpg and everything else
                                // to .mp4, so album 7 with "clip.MOV" sends "7_<guid>.mp4".
                                if (item.FilePath.ToLower().Contains(".png") || item.FilePath.ToLower().Contains(".jpg") || item.FilePath.ToLower().Contains(".gif") || item.FilePath.ToLower().Contains(".bmp") || item.FilePath.ToLower().Contains(".jpeg"))
                                {
                                    newFileName = string.Format("{0}_{1}.jpg", selectedAlbumId, newFileGuid.ToString());
                                }
                                else
                                {
                                    newFileName = string.Format("{0}_{1}.mp4", selectedAlbumId, newFileGuid.ToString());
                                }

                                // Each part carries its new name only in the Content-Disposition
                                // header; parts are added with no form field name.
                                fileContent.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment")
                                {
                                    FileName = newFileName
                                };

                                content.Add(fileContent);
                            }

                            // All files travel in one request; the relative path is combined with
                            // the BaseAddress set above, and the user and album ids go in the
                            // query string.
                            var result = await client.PostAsync(string.Format("/api/Upload/UploadImagesVideosBasedOnUserData?userId={0}&albumId={1}", userId, selectedAlbumId), content);

                            // Only status 200 counts as success; any other status shows the retry
                            // toast.
                            if (result.StatusCode == System.Net.HttpStatusCode.OK)
                            {
                                var albumAllItems = JsonConvert.DeserializeObject<List<AlbumItemModel>>(await result.Content.ReadAsStringAsync());

                                // The three pops run on the main thread in the order they are
                                // queued, and each removes the top page of this navigation stack.
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await Navigation.PopAsync();
                                });

                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await Navigation.PopAsync();
                                });


                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await Navigation.PopAsync();
                                });

                                // These globals are set before the details page push is queued.
                                Helper.GlobalConstants.CanExecuteGetEventDetails = true;
                                Helper.GlobalConstants.SelectedGlobalAlbumID = selectedAlbum.AlbumID;
                                // Posted after the three pops, so the new details page comes after
                                // them and is not popped.
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await Navigation.PushAsync(new EventDetailsPage(selectedAlbum));
                                });
                            }
                            else
                            {
                                ShareMemoryToast.ShortMessage("Please try again");
                            }

                            Console.WriteLine(result.StatusCode);
                            Console.ReadLine();
                        }
                    }
                }
            }
            catch (Exception err)
            {
                ShareMemoryToast.ShortMessage(err.Message);
            }

            // This runs after the try/catch, so the loading popup is dismissed after success,
            // failure or an empty list; PopAllAsync removes every open popup.
            await Rg.Plugins.Popup.Services.PopupNavigation.PopAllAsync();
        }
    }
}
