/*
 * Shows the device's photo folders and video folders in two flow lists, with a pair of handlers
 * that switch which list is visible. Both lists are fetched once in the constructor through the
 * platform's photo-gallery service. Tapping a folder opens a photo or video page for it, passing
 * along the album given to the constructor.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrilaDex.Models;
using BrilaDex.Interfaces;

namespace BrilaDex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GalleryPage : ContentPage
    {
        /// <summary>
        /// Album handed on unchanged to every page opened from a folder tap.
        /// </summary>
        AlbumModel selectedItem;
        List<Fold> folderList;
        List<Fold> videoFolderList;
        public GalleryPage(AlbumModel item)
        {
            InitializeComponent();
            this.selectedItem = item;
            // Both lists load only here, so folders added later appear only on a newly created
            // page; OnAppearing just rebinds these same lists.
            folderList = DependencyService.Get<IPhotoGallery>().GetAllPhotoList();
            videoFolderList = DependencyService.Get<IPhotoGallery>().GetAllVideoList();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            BindingContext = this;
            FolderList.FlowItemsSource = folderList;
            VideoFolderList.FlowItemsSource = videoFolderList;
        }

        void FolderList_FlowItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            // "as" yields null when the tapped item is not a Fold, and that null is passed on to
            // the next page.
            var dataModel = e.Item as Fold;
            // Not awaited, so the handler returns before the push completes.
            Navigation.PushAsync(new AllPhotosPage(dataModel,this.selectedItem));
        }


        void VideoFolderList_FlowItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            var dataModel = e.Item as Fold;
            Navigation.PushAsync(new AllVideoPage(dataModel, this.selectedItem));
        }

        /// <summary>
        /// Makes exactly one list visible; tbVideos_Clicked does the reverse.
        /// </summary>
        void tbPhotos_Clicked(object sender, System.EventArgs e)
        {
            FolderList.IsVisible = true;
            VideoFolderList.IsVisible = false;
        }

        void tbVideos_Clicked(object sender, System.EventArgs e)
        {
            VideoFolderList.IsVisible = true;
            FolderList.IsVisible = false;
        }
    }
}
