/*
 * Tests the media screens. Photos and videos are placed in a device folder with PutFiles, picked
 * in the app and uploaded to an event. The item viewer's toolbar actions (download, share, set
 * cover and delete) are each checked against the service's copy of the event. The last test builds
 * an AlbumImageViewPage directly and passes it a local IDownloadFile to check which statuses count
 * as a download still in progress.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using BrilaDex.Models;
using Newtonsoft.Json.Linq;
using Plugin.DownloadManager.Abstractions;
using Xunit;
using static BrilaDex.Tests.TestPhone;

namespace BrilaDex.Tests
{
    public class MediaTests
    {
        [Fact]
        public void Upload_photos_takes_at_most_ten_and_returns_to_the_event_with_them()
        {
            var user = NewUser();
            long eventId = NewEvent(user, "Trip");
            string device = NewFolder();
            // Eleven files named p00 to p10, one more than the ten that may be selected.
            PutFiles(device, Enumerable.Range(0, 11).Select(i => "Pictures/Beach/p" + i.ToString("00") + ".jpg").ToArray());
            var screen = SignIn((string)user["Email"], device);
            OpenEventMenu(screen, "Trip");
            screen.Tap("Upload Photo or Video");
            See(screen, "GalleryPage");
            screen.Tap("Beach");
            See(screen, "AllPhotosPage: Select photos");

            // Done with nothing selected is refused.
            screen.Tap("tbDone");
            See(screen, "Please select atleast one image to proceed");
            for (int i = 0; i < 10; i++)
                screen.Tap("p" + i.ToString("00"));
            See(screen, "10 Selected");
            // The eleventh tap is refused once ten are selected.
            screen.Tap("p10");
            See(screen, "Maximum photos selected");
            // Tapping a selected photo deselects it: 10 becomes 9.
            screen.Tap("p00");
            See(screen, "9 Selected");

            screen.Tap("tbDone");
            See(screen, "EventDetailsPage: Trip");
            // The page reloads after the upload; Settle lets that finish before the service is
            // read.
            Settle(screen);
            var items = (JArray)Event(eventId, (string)user["Email"])["AlbumItems"];
            Assert.Equal(9, items.Count);
            Assert.All(items, item => Assert.True((bool)item["IsImage"]));
            // items[8] is the ninth and last photo uploaded.
            See(screen, ImageName(items[8]));
        }

        [Fact]
        public void Upload_videos_sends_the_selected_videos()
        {
            var user = NewUser();
            long eventId = NewEvent(user, "Trip");
            string device = NewFolder();
            PutFiles(device, "Movies/Clips/v1.mp4", "Movies/Clips/v2.mp4");
            var screen = SignIn((string)user["Email"], device);
            OpenEventMenu(screen, "Trip");
            screen.Tap("Upload Photo or Video");
            See(screen, "GalleryPage");
            // Videos are reached through their own "Videos" entry, then their folder.
            screen.Tap("Videos");
            screen.Tap("Clips");
            See(screen, "AllVideoPage: Select Video");
            screen.Tap("v2.mp4");
            See(screen, "1 Selected");

            screen.Tap("tbDone");
            See(screen, "EventDetailsPage: Trip");
            var items = (JArray)Event(eventId, (string)user["Email"])["AlbumItems"];
            // Single also checks that only the one selected video was sent.
            Assert.True((bool)items.Single()["IsVideo"]);
        }

        [Fact]
        public void Item_viewer_offers_delete_and_set_by_item_and_downloads_shares_and_sets_the_cover()
        {
            var owner = NewUser();
            var member = NewUser();
            long eventId = NewEvent(owner, "Trip");
            Join(member, owner, eventId);
            // Upload answers all of the event's items, so the owner's photo is [0] and the
            // member's video after it is [1].
            var photo = Upload(owner, eventId, "a.jpg")[0];
            var video = Upload(member, eventId, "b.mp4")[1];
            string device = NewFolder();
            // Signed in as the member, who owns the video but not the photo.
            var screen = SignIn((string)member["Email"], device);
            See(screen, "Trip");
            screen.Row("lstView", 0);
            See(screen, ImageName(photo));
            screen.Tap(ImageName(photo));
            See(screen, "AlbumImageViewPage");
            string toolbar = screen.Show();
            // On the owner's photo the member gets Set but no Delete; on the member's own video,
            // reached by the swipe below, it is the reverse.
            Assert.DoesNotContain("toolbar: Delete", toolbar);
            Assert.Contains("toolbar: Set", toolbar);

            screen.Tap("Download");
            See(screen, "Download Completed");
            // The download is saved under sdcard/Download with the file name from the item's path.
            Assert.True(File.Exists(Path.Combine(device, "sdcard", "Download", Path.GetFileName((string)photo["AlbumItemPath"]))));
            screen.Tap("Share");
            See(screen, "share: " + photo["AlbumItemPath"]);
            screen.Tap("Set");
            // Set asks for confirmation first; yes makes the photo the event's cover, stored as
            // AlbumDefaultImage.
            screen.Answer(true);
            See(screen, "Successfully changed the cover photo");
            Assert.Equal((string)photo["AlbumItemPath"], (string)Event(eventId, (string)owner["Email"])["AlbumDefaultImage"]);

            screen.Swipe("CarouselAlbumItems", 1);
            See(screen, "toolbar: Delete");
            Assert.DoesNotContain("toolbar: Set", screen.Show());

            // Two backs lead to the events list, which must now show the new cover image.
            screen.Back();
            See(screen, "EventDetailsPage");
            Settle(screen);
            screen.Back();
            See(screen, "EventPage");
            See(screen, "image: " + photo["AlbumItemPath"]);
        }

        [Fact]
        public void Item_viewer_deletes_items_and_closes_after_the_last()
        {
            var user = NewUser();
            long eventId = NewEvent(user, "Trip");
            // Three photos; the viewer is opened on the middle one, b.
            var items = Upload(user, eventId, "a.jpg", "b.jpg", "c.jpg");
            var screen = SignIn((string)user["Email"]);
            See(screen, "Trip");
            screen.Row("lstView", 0);
            See(screen, ImageName(items[1]));
            screen.Tap(ImageName(items[1]));
            See(screen, "AlbumImageViewPage");

            screen.Tap("Delete");
            See(screen, "Item deleted successfully");
            // While items remain, the viewer stays open after a delete.
            Assert.Contains("AlbumImageViewPage", screen.Show());
            // A delete after a swipe removes the swiped-to item from the viewer and the service alike.
            screen.Swipe("CarouselAlbumItems", 0);
            Assert.Contains(ImageName(items[0]), screen.Show());
            screen.Tap("Delete");
            See(screen, "Item deleted successfully");
            Assert.Contains(ImageName(items[2]), screen.Show());
            Assert.DoesNotContain(ImageName(items[0]), screen.Show());
            // Only c is left on the service.
            Assert.Equal(new[] { (long)items[2]["AlbumItemID"] },
                ((JArray)Event(eventId, (string)user["Email"])["AlbumItems"]).Select(i => (long)i["AlbumItemID"]));
            // Deleting the last item closes the viewer, and the details page shows its empty
            // message.
            screen.Tap("Delete");
            See(screen, "Item deleted successfully");
            See(screen, "There are no photos or videos in this event.");
            Assert.Empty((JArray)Event(eventId, (string)user["Email"])["AlbumItems"]);
        }

        [Fact]
        public void Download_is_waited_for_while_it_is_initialized_pending_running_or_paused()
        {
            Launch();
            // A page over an empty event at position 0; only its IsDownloading check is used.
            var page = new AlbumImageViewPage(new AlbumModel { AlbumName = "Trip", AlbumItems = new ObservableCollection<AlbumItemModel>() }, 0);
            // No download at all counts as not downloading.
            Assert.False(page.IsDownloading(null));
            // Every status is tried: exactly INITIALIZED, PENDING, RUNNING and PAUSED must count
            // as in progress.
            foreach (DownloadFileStatus status in Enum.GetValues(typeof(DownloadFileStatus)))
            {
                bool waiting = status == DownloadFileStatus.INITIALIZED || status == DownloadFileStatus.PENDING
                    || status == DownloadFileStatus.RUNNING || status == DownloadFileStatus.PAUSED;
                Assert.Equal(waiting, page.IsDownloading(new Download { Status = status }));
            }
        }

        /// <summary>
        /// The least IDownloadFile the check needs; only Status is set.
        /// </summary>
        class Download : IDownloadFile
        {
            public string Url { get; set; }
            public DownloadFileStatus Status { get; set; }
            public string DestinationPathName { get; set; }
        }
    }
}
