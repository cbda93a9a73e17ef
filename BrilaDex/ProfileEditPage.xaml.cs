/*
 * Lets a signed-in user change their display name and profile photo. The constructor keeps the
 * name and photo path it is given, and OnAppearing puts them into the form along with the email
 * stored in Application.Current.Properties. Saving sends the email and trimmed name to
 * UserProfileBAL on a background task. Tapping the photo opens an upload panel, and a camera or
 * gallery pick there passes the file path to ProcessFilesUpload, which posts it as multipart
 * content and writes the returned user fields back into the application properties. A loading
 * popup covers each server call and is removed with PopAllAsync afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using BrilaDex.CustomControls;
using BrilaDex.Models;
using BrilaDex.ServiceAccess;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Color = Xamarin.Forms.Color;

namespace BrilaDex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileEditPage : ContentPage
    {
        string _displayName = string.Empty;
        string _displayImage = string.Empty;
        /// <summary>
        /// False only while the upload panel (stackUpload) is open after a profile-picture tap, so
        /// the next back press closes the panel instead of leaving the page; true otherwise.
        /// </summary>
        bool doubleBackToExitPressedOnce = false;

        /// <summary>
        /// Path of the most recently picked photo; each pick replaces it with a new one-element
        /// list.
        /// </summary>
        List<string> _images = new List<string>();
        public ProfileEditPage(string name, string photoPath)
        {
            InitializeComponent();
            _displayName = name;
            _displayImage = photoPath;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The form is filled only when an email is stored; otherwise the controls keep their
            // XAML defaults.
            if (Application.Current.Properties.ContainsKey("Email"))
            {
                var email = Application.Current.Properties["Email"] as string;
                lblEmail.Text = email;
                entUserName.Text = _displayName;
                imgProfile.Source = _displayImage;
            }

        }
        private async void OnSaveClicked(object sender, EventArgs e)
        {
            // Names made only of whitespace are rejected, e.g. "   " trims to "".
            if (entUserName.Text.Trim() != "")
            {
                if (Application.Current.Properties.ContainsKey("User_ID"))
                {
                    string userId = Application.Current.Properties["User_ID"] as string;
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage(), true);
                        // Task.Run moves the service call off the UI thread; the user is
                        // identified by the displayed email, not the userId read above.
                        string result = await Task.Run(() => UserProfileBAL.UpdateUserProfile(lblEmail.Text, entUserName.Text.Trim()));

                        // The popup is removed before the result is checked, so any toast appears
                        // without the overlay.
                        await PopupNavigation.PopAllAsync(true);
                        if (!string.IsNullOrEmpty(result))
                        {
                            // Success is detected by substring; e.g. a reply "\"Profile updated
                            // successfully\"" is toasted with its quote marks turned into spaces
                            // and the trimmed name is saved as UserDisplayName. A null or empty
                            // result shows no message at all.
                            if (result.Contains("successfully"))
                            {
                                ShareMemoryToast.ShortMessage(result.Replace('"', ' '));
                                Application.Current.Properties["UserDisplayName"] = entUserName.Text.Trim();
                            }
                            else
                            {
                                ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                            }
                        }
                    }
                    else
                    {
                        ShareMemoryToast.ShortMessage("Please check your internet connection");
                    }
                }
                else
                {
                    ShareMemoryToast.ShortMessage("Please enter name");
                }
            }

            else
            {
                ShareMemoryToast.ShortMessage("Please enter valid name");
            }
        }

        private async void TapGestureRecognizer_Camera(object sender, EventArgs e)
        {
            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
            {
                await DisplayAlert("No Camera", ":( No camera avaialble.", "OK");
                return;
            }

            // Front camera, a copy saved to the album under "Share Memories", scaled so the longer
            // side is at most 2000 px, JPEG quality 75.
            var mediaOptions = new StoreCameraMediaOptions
            {
                Directory = "Share Memories",
                SaveToAlbum = true,
                CompressionQuality = 75,
                CustomPhotoSize = 50,
                PhotoSize = Plugin.Media.Abstractions.PhotoSize.MaxWidthHeight,
                MaxWidthHeight = 2000,
                DefaultCamera = Plugin.Media.Abstractions.CameraDevice.Front
            };
            var file = await CrossMedia.Current.TakePhotoAsync(mediaOptions);

            // Null when the user cancels the camera.
            if (file == null)
                return;
            _images = new List<string>();
            _images.Add(file.Path);
            // Not awaited, so the upload runs while the local preview is set below; on success the
            // preview is replaced with the server's PhotoPath.
            ProcessFilesUpload(_images);
            // The stream is opened only when the image loads, and the MediaFile is disposed right
            // after its stream is taken.
            imgProfile.Source = Xamarin.Forms.ImageSource.FromStream(() =>
            {
                var stream = file.GetStream();
                file.Dispose();
                return stream;
            });

            stackUpload.IsVisible = false;
            // Closing the panel also lets the next back press leave the page.
            doubleBackToExitPressedOnce = true;
        }
        private void TapGestureRecognizer_ProfilePic(object sender, EventArgs e)
        {
            this.BackgroundColor = Xamarin.Forms.Color.Transparent;
            stackUpload.IsVisible = true;
            doubleBackToExitPressedOnce = false;
        }
       
        private void TapGestureRecognizer_Gallery(object sender, EventArgs e)
        {
            ExecuteGallerySelection();

           
        }
        private async void ExecuteGallerySelection()
        {
             

            try
            {
                if (!CrossMedia.Current.IsPickPhotoSupported)
                {
                    await DisplayAlert("Photos Not Supported", ":( Permission not granted to photos.", "OK");
                    return;
                }
                // PhotoSize.Small has the plugin scale the picked image down before its path is
                // used.
                var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                {
                    PhotoSize = PhotoSize.Small,
                });

                if (file == null)
                    return;
                _images = new List<string>();
                _images.Add(file.Path);
                ProcessFilesUpload(_images);
                imgProfile.Source = Xamarin.Forms.ImageSource.FromStream(() =>
                {
                    var stream = file.GetStream();
                    file.Dispose();
                    return stream;
                });
            }
         
            catch (Exception ex)
            {
                // The toast includes the full exception text; the panel is still hidden
                // afterwards.
                ShareMemoryToast.ShortMessage(" Error: " + ex);
            }
            
            stackUpload.IsVisible = false;
            doubleBackToExitPressedOnce = true;
        }

        /// <summary>
        /// Returning true consumes the back press; returning false lets normal back navigation
        /// happen.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if(doubleBackToExitPressedOnce==false)
            {
                stackUpload.IsVisible = false;
                doubleBackToExitPressedOnce = true;
                return true;
            }
           else
            {
                return false;
            }
        }

        /// <summary>
        /// Async void, so callers cannot await it; every path ends by closing the loading popup
        /// pushed here, including when an exception is caught.
        /// </summary>
        private async void ProcessFilesUpload(List<string> images)
        {
            await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage(), true);

            try
            {
                // An empty or null list skips the upload and goes straight to closing the popup.
                if (images != null && images.Count() > 0)
                {
                    using (var client = new HttpClient())
                    {
                        using (var content = new MultipartFormDataContent())
                        {
                            client.BaseAddress = new Uri(Helper.GlobalConstants.ServiceURL4);
                            // The indexer is read without a key check; a missing User_ID throws,
                            // which the catch below handles by just closing the popup.
                            string userId = Application.Current.Properties["User_ID"] as string;
                            foreach (string p in images)
                            {
                                // Each file is sent under a fresh GUID name, so the server-side
                                // name does not depend on the local path.
                                Guid guid = Guid.NewGuid();
                                var fileContent = new ByteArrayContent(System.IO.File.ReadAllBytes(p));
                                string fileName = string.Empty;
                                // Matching is on the lowercased path, so e.g. "/x/IMG_1.JPEG" is
                                // sent as "<guid>.jpg"; a path with none of these extensions keeps
                                // an empty FileName.
                                if (p.ToLower().Contains(".png") || p.ToLower().Contains(".jpg")
                                    || p.ToLower().Contains(".gif") || p.ToLower().Contains(".bmp")
                                    || p.ToLower().Contains(".jpeg"))
                                {
                                    fileName = guid.ToString() + ".jpg";
                                }
                               
                                fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
                                {

                                    FileName = fileName
                                };
                                content.Add(fileContent);
                            }

                            // All files go in one multipart body, and the user id travels in the
                            // query string.
                            var result = await client.PostAsync("/api/Upload/UploadUserProfileImage?userId=" + userId, content);
                            if (result.StatusCode == HttpStatusCode.OK)
                            {
                                AppUser userDetail= JsonConvert.DeserializeObject<AppUser>(await result.Content.ReadAsStringAsync());
                                // Only a non-empty Id counts as success; Id, Name and PhotoPath
                                // are stored so other pages read the updated values.
                                if(!string.IsNullOrEmpty(userDetail.Id))
                                {
                                    Application.Current.Properties["User_ID"] = userDetail.Id;
                                    Application.Current.Properties["UserDisplayName"] = userDetail.Name;
                                    Application.Current.Properties["UserProfileImage"] = userDetail.PhotoPath;
                                    imgProfile.Source = userDetail.PhotoPath;
                                    ShareMemoryToast.ShortMessage("Profile photo updated successfully");
                                }
                               
                                
                            }

                            Console.WriteLine(result.StatusCode);
                            Console.ReadLine();
                        }
                    }
                }
                // Also reached when the status is not OK, so the popup closes without any message
                // in that case.
                await PopupNavigation.PopAllAsync(true);
            }
            catch (Exception)
            {
                await PopupNavigation.PopAllAsync(true);
            }
        }
    }
}
