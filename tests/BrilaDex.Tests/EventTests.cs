/*
 * Drives the app through its event screens. Each test first sets up users, events, memberships or
 * items through the service's HTTP API, then signs in on a fresh or given device folder, taps,
 * types and waits on the screen, and checks both what the screen shows and what the service
 * answers afterwards. Anything set up before sign-in is in the first list load. Changes made
 * through the service after that show up only after a pull to refresh or a new launch.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;
using static BrilaDex.Tests.TestPhone;

namespace BrilaDex.Tests
{
    public class EventTests
    {
        [Fact]
        public void Events_list_shows_the_users_events_and_refreshes()
        {
            var user = NewUser();
            NewEvent(user, "Beach");
            // The folder stands for the phone's storage; keeping its path lets the relaunch below
            // reuse the stored sign-in.
            string device = NewFolder();
            var screen = SignIn((string)user["Email"], device);
            See(screen, "Beach");

            // This event is created through the service after the list has loaded, so the list
            // shows it only once lstView is pulled to refresh.
            NewEvent(user, "Party");
            screen.Refresh("lstView");
            See(screen, "Party");
            // Newest first.
            Assert.True(screen.Show().IndexOf("Party") < screen.Show().IndexOf("Beach"));

            screen.Quit();
            // Relaunching on the same folder must open the events straight from the stored
            // sign-in, with the event added later still listed.
            screen = Launch(device);
            See(screen, "Party");
        }

        [Fact]
        public void Create_event_refuses_a_duplicate_too_long_or_empty_name()
        {
            var user = NewUser();
            NewEvent(user, "Trip");
            var screen = SignIn((string)user["Email"]);
            See(screen, "Trip");
            screen.Tap("imgAddEvent");
            See(screen, "AddEventPopupPage");
            // Settle polls up to 100 times, 100 ms apart, while a loading popup or an empty
            // lstView shows, then waits half a second more, so typing does not race the first
            // load.
            Settle(screen);

            // "TRIP" differs from the existing "Trip" only in case, so the duplicate check ignores
            // case.
            screen.Type("entEventName", "TRIP");
            See(screen, "Event with this name exists");
            // Tapping add while the duplicate warning shows is refused with the generic message.
            screen.Tap("imgAddEvent");
            See(screen, "Please enter valid event name");

            // A 51-character name is not taken: the entry keeps its previous text, "TRIP".
            screen.Type("entEventName", new string('a', 51));
            Assert.Contains("entry entEventName: TRIP", screen.Show());
            // Fifty characters is the cap, as the counter shows.
            screen.Type("entEventName", new string('a', 50));
            See(screen, "Max Characters: 50/50");

            // A name of blanks only counts as empty.
            screen.Type("entEventName", "  ");
            screen.Tap("imgAddEvent");
            See(screen, "Please enter valid event name");

            screen.Type("entEventName", "Party");
            screen.Tap("imgAddEvent");
            See(screen, "Event created successfully");
            See(screen, "lblEventName: Party");
        }

        [Fact]
        public void Event_details_show_the_items_and_an_item_opens_the_viewer()
        {
            var user = NewUser();
            long eventId = NewEvent(user, "Trip");
            // Upload answers the event's items in upload order, so items[0] is a.jpg and items[1]
            // is b.mp4.
            var items = Upload(user, eventId, "a.jpg", "b.mp4");
            var screen = SignIn((string)user["Email"]);
            See(screen, "Trip");
            screen.Row("lstView", 0);
            See(screen, "EventDetailsPage: Trip");
            See(screen, ImageName(items[0]));
            // The video's tile carries the videoIcon image.
            Assert.Contains("image: videoIcon", screen.Show());

            screen.Tap(ImageName(items[1]));
            See(screen, "AlbumImageViewPage: Trip");
            // The viewer plays a video in a webview at the item's AlbumVideoPath.
            See(screen, "webview: " + items[1]["AlbumVideoPath"]);
        }

        [Fact]
        public void Event_menu_opens_the_gallery_and_renames_the_event()
        {
            var user = NewUser();
            NewEvent(user, "Trip");
            NewEvent(user, "Beach");
            var screen = SignIn((string)user["Email"]);
            // OpenEventMenu opens row 0, so this relies on newest first: "Beach", created last,
            // heads the list.
            OpenEventMenu(screen, "Beach");
            screen.Tap("Upload Photo or Video");
            See(screen, "GalleryPage");
            // Back from the gallery lands on the details of the same event.
            screen.Back();
            See(screen, "EventDetailsPage: Beach");

            screen.Tap("Settings");
            screen.Tap("Rename Event");
            See(screen, "AlbumRenamePage");
            // Lower-case "trip" still clashes with "Trip".
            screen.Type("entEventName", "trip");
            See(screen, "Event with this name exists");
            screen.Type("entEventName", new string('a', 51));
            Assert.Contains("entry entEventName: trip", screen.Show());
            screen.Type("entEventName", "Holiday");
            // The rename page's save button has the id imgAddEvent.
            screen.Tap("imgAddEvent");
            See(screen, "Event updated successfully");
            See(screen, "EventDetailsPage: Holiday");
        }

        [Fact]
        public void Owner_deletes_the_event_and_a_member_leaves_it()
        {
            var owner = NewUser();
            var member = NewUser();
            long eventId = NewEvent(owner, "Trip");
            // Join adds the member through the service with the owner's referral code.
            Join(member, owner, eventId);

            var screen = SignIn((string)member["Email"]);
            OpenEventMenu(screen, "Trip");
            // A member's menu offers Leave but not Delete; the owner's menu is the reverse, as
            // checked below.
            Assert.DoesNotContain("Delete Event", screen.Show());
            screen.Tap("Leave Event");
            See(screen, "alert: Confirm: Do you want to leave the event?");
            screen.Answer(true);
            See(screen, "You have successfully leaved the event");
            See(screen, "You have no events.");

            screen = SignIn((string)owner["Email"]);
            OpenEventMenu(screen, "Trip");
            Assert.DoesNotContain("Leave Event", screen.Show());
            screen.Tap("Delete Event");
            // Declining the confirm closes the menu without deleting, so Settings is tapped again
            // to reopen it.
            screen.Answer(false);
            Assert.DoesNotContain("AlbumSettingsPage", screen.Show());
            screen.Tap("Settings");
            screen.Tap("Delete Event");
            screen.Answer(true);
            See(screen, "Event deleted successfully");
            See(screen, "You have no events.");
            // With no events left, the service answers "not found" for the owner's list.
            Assert.Contains("not found", Post("api/Album/GetUserAlbums", "Email", (string)owner["Email"]));
        }

        [Fact]
        public void Owner_removes_a_member()
        {
            var owner = NewUser();
            var member = NewUser();
            long eventId = NewEvent(owner, "Trip");
            Join(member, owner, eventId);

            var screen = SignIn((string)owner["Email"]);
            OpenEventMenu(screen, "Trip");
            screen.Tap("See Members");
            See(screen, "AlbumSharedMembersPage");
            See(screen, (string)member["Email"]);
            // Tapping deleteicon on the member's row asks for confirmation, naming the member and
            // the event.
            screen.Tap("deleteicon");
            See(screen, "alert: Confirm: Do you want to delete " + member["Name"] + " from Trip");
            screen.Answer(true);
            See(screen, "You have successfully removed the " + member["Name"]);
            Assert.DoesNotContain((string)member["Email"], screen.Show());
            // The removed member has no events left on the service.
            Assert.Contains("not found", Post("api/Album/GetUserAlbums", "Email", (string)member["Email"]));
        }

        [Fact]
        public void Invite_link_shared_by_a_member_joins_another_user_to_the_event()
        {
            var owner = NewUser();
            var guest = NewUser();
            long eventId = NewEvent(owner, "Trip");
            var screen = SignIn((string)owner["Email"]);
            OpenEventMenu(screen, "Trip");
            screen.Tap("Send Invite");
            See(screen, "share:");
            // Printed holds every line the app has written; the last "share:" line is the invite
            // text.
            string shared = screen.Printed.Last(line => line.StartsWith("share:"));
            Assert.Contains("Trip", shared);
            Assert.Contains((string)owner["Name"], shared);
            string link = Regex.Match(shared, @"\S+://\S+").Value;

            string device = NewFolder();
            // The guest signs in on a new device and quits, so the launches below start from a
            // stored session and carry only the link.
            SignIn((string)guest["Email"], device).Quit();
            // A link without its event segment is not read.
            screen = Launch(device, link.Substring(0, link.LastIndexOf('/')));
            See(screen, "EventPage");
            // Wait is given a 3-second timeout here, and no join message may appear within it.
            Assert.False(screen.Wait("joined", 3));
            screen.Quit();

            // A code that is no member's is refused once, and the refusal is shown.
            screen = Launch(device, link.Replace((string)owner["ReferralCode"], "NOCODE"));
            See(screen, "Invalid invite, event not found");
            screen.Quit();

            screen = Launch(device, link);
            See(screen, "You have successfully joined the event");
            See(screen, "lblEventName: Trip");
            // Two shared users: the owner plus the guest who joined through the link.
            Assert.Equal(2, Event(eventId, (string)owner["Email"])["SharedUsersCount"].Value<int>());
        }
    }
}
