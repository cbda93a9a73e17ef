/*
 * Checks the first screens of a launch: a fresh device folder opens the slider, while a device
 * with a stored sign-in opens the events.
 */
using Xunit;
using static BrilaDex.Tests.TestPhone;

namespace BrilaDex.Tests
{
    public class StartTests
    {
        [Fact]
        public void Fresh_device_shows_the_slider_which_slides_and_two_backs_close_the_app()
        {
            var screen = Launch();
            See(screen, "SliderPage");
            See(screen, "Bring people together");
            See(screen, "Easy sharing");

            // The first back only warns and leaves the app open; the second closes it, and Until
            // waits for that.
            screen.Back();
            See(screen, "Press back again to exist");
            Assert.False(screen.IsClosed);
            screen.Back();
            Until(() => screen.IsClosed);
        }

        [Fact]
        public void Stored_user_opens_the_events_on_the_next_launch()
        {
            var user = NewUser();
            string device = NewFolder();
            SignIn((string)user["Email"], device).Quit();

            var screen = Launch(device);
            See(screen, "EventPage");
            See(screen, "You have no events.");
        }
    }
}
