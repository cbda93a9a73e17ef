/*
 * Covers notifications and the profile pages: notifications raised by joins and uploads through
 * the service, the profile's display and logout, and editing the name and photo. Logout is checked
 * both in the device folder's PropertyStore.forms file and on the next launch.
 */
using System.IO;
using Xunit;
using static BrilaDex.Tests.TestPhone;

namespace BrilaDex.Tests
{
    public class ProfileTests
    {
        [Fact]
        public void Notifications_list_newest_first_refresh_and_clear()
        {
            var owner = NewUser();
            var member = NewUser();
            long eventId = NewEvent(owner, "Trip");
            Join(member, owner, eventId);
            var screen = SignIn((string)owner["Email"]);
            screen.Tap("Notifications");
            See(screen, "NotificationPage");
            // The member's join raises a notification for the owner.
            See(screen, member["Name"] + " joined the event Trip");

            Upload(member, eventId, "a.jpg");
            screen.Refresh("lstView");
            // Uploading one file adds an "added 1" notice, which must appear above the older join
            // notice.
            See(screen, "added 1");
            string shown = screen.Show();
            Assert.True(shown.IndexOf("added 1") < shown.IndexOf("joined the event"));

            screen.Tap("Clear");
            See(screen, "Sorry! There are no notifications available");
            Assert.DoesNotContain("joined the event", screen.Show());
            // After Clear, the service has no notifications left for the owner's id.
            Assert.Contains("not found", Get("api/Notifications/GetUserNotifications?userID=" + owner["Id"]));
        }

        [Fact]
        public void Profile_shows_the_user_and_logout_forgets_the_session()
        {
            var user = NewUser();
            string device = NewFolder();
            var screen = SignIn((string)user["Email"], device);
            screen.Tap("Profile");
            See(screen, "ProfilePage");
            See(screen, "Email: " + user["Email"]);
            See(screen, "Name: " + user["Name"]);

            screen.Tap("lblLogout");
            See(screen, "MainPage");
            screen.Quit();
            // Quit leaves the stored properties in the device's data folder, where neither the
            // user id key nor the email may remain.
            string stored = File.ReadAllText(Path.Combine(device, "data", "PropertyStore.forms"));
            Assert.DoesNotContain("User_ID", stored);
            Assert.DoesNotContain((string)user["Email"], stored);
            // Relaunching starts at the slider rather than the events.
            See(Launch(device), "SliderPage");
        }

        [Fact]
        public void Profile_edit_saves_the_name_and_uploads_a_photo_from_the_gallery_or_camera()
        {
            var user = NewUser();
            string device = NewFolder();
            // One picture in the camera folder for the gallery pick.
            PutFiles(device, "DCIM/Camera/me.png");
            var screen = SignIn((string)user["Email"], device);
            screen.Tap("Profile");
            See(screen, "ProfilePage");
            screen.Tap("Edit");
            See(screen, "ProfileEditPage");

            // A name of blanks only is refused.
            screen.Type("entUserName", "  ");
            screen.Tap("Save");
            See(screen, "Please enter valid name");
            screen.Type("entUserName", "Ann Smith");
            screen.Tap("Save");
            See(screen, "Profile updated successfully");
            Assert.Equal("Ann Smith", (string)Profile((string)user["Email"])["Name"]);

            // Tapping imgProfile offers gallery or camera.
            screen.Tap("imgProfile");
            screen.Tap("imgUploadFromGallery");
            See(screen, "Profile photo updated successfully");
            string fromGallery = (string)Profile((string)user["Email"])["PhotoPath"];
            Assert.NotNull(fromGallery);

            screen.Tap("imgProfile");
            screen.Tap("imgUploadFromCamera");
            See(screen, "Profile photo updated successfully");
            // The camera photo replaces the gallery one, and exactly one shot is saved under
            // Pictures/Share Memories.
            Assert.NotEqual(fromGallery, (string)Profile((string)user["Email"])["PhotoPath"]);
            Assert.Single(Directory.GetFiles(Path.Combine(device, "sdcard", "Pictures", "Share Memories")));

            // Going back, the profile page shows the saved name.
            screen.Back();
            See(screen, "Name: Ann Smith");
        }
    }
}
