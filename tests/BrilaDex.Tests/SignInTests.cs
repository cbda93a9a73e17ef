/*
 * Walks the sign-in paths from MainPage: the email check that routes to creating or confirming a
 * password, the sign-up rules, a wrong password, an unreachable service, a forgotten password, and
 * Google and Facebook sign-in. External sign-in takes its account from the SIGNIN_ACCOUNT
 * environment variable. The tests set it to a bare email or to email;name;gender, and clear it in
 * finally so later tests start with it unset.
 */
using System;
using System.Linq;
using Xunit;
using static BrilaDex.Tests.TestPhone;

namespace BrilaDex.Tests
{
    public class SignInTests
    {
        [Fact]
        public void Email_sign_in_checks_the_email_then_asks_for_a_new_or_the_known_password()
        {
            string known = (string)NewUser()["Email"];
            string google = NewEmail();
            // Registers a Google account straight through the service, for the provider check
            // below.
            Post("api/Account/RegisterAndLoginExternalUser", "Email", google, "LoginProvider", "Google", "Name", "G", "Gender", "male", "PhotoPath", "");
            var screen = LaunchSignIn();

            screen.Tap("loginbutton");
            // An empty email is refused first, then a malformed one.
            See(screen, "Please enter EmailID");
            screen.Type("entEmailTxtStack", "bad");
            screen.Tap("loginbutton");
            See(screen, "Please enter valid Email ID Or Password");
            screen.Type("entEmailTxtStack", google);
            screen.Tap("loginbutton");
            // An email registered with another provider is refused, with that provider named.
            See(screen, "You already registered with Google");

            screen.Type("entEmailTxtStack", known);
            screen.Tap("loginbutton");
            // A known direct email goes to ConfirmPasswordPage, carrying the email along.
            See(screen, "ConfirmPasswordPage");
            See(screen, known);
            screen.Back();
            See(screen, "MainPage");

            // An unknown email goes to password creation.
            screen.Type("entEmailTxtStack", NewEmail());
            screen.Tap("loginbutton");
            See(screen, "PasswordCreatePage");
        }

        [Fact]
        public void Sign_up_checks_the_passwords_in_order_then_opens_the_events()
        {
            string email = NewEmail();
            var screen = LaunchSignIn();
            screen.Type("entEmailTxtStack", email);
            screen.Tap("loginbutton");
            See(screen, "PasswordCreatePage");

            // The checks run in order: empty password, fewer than 5 characters ("abc" has 3),
            // empty confirmation, then mismatch.
            screen.Tap("createbigbutton");
            See(screen, "Please enter Password");
            screen.Type("entPassword", "abc");
            screen.Tap("createbigbutton");
            See(screen, "Password must contain minimum 5 characters.");
            screen.Type("entPassword", "secret1");
            screen.Tap("createbigbutton");
            See(screen, "Please enter Confirm Password");
            screen.Type("entConfirmPassword", "secret2");
            screen.Tap("createbigbutton");
            See(screen, "Password and Confirm password must be same");

            screen.Type("entConfirmPassword", "secret1");
            screen.Tap("createbigbutton");
            See(screen, "Welcome to Share Memories");
            See(screen, "EventPage");
            See(screen, "You have no events.");
            // The service now reports the account as existing.
            Assert.Contains("User is already exists", Post("api/Account/CheckUserAccount", "Email", email, "LoginProvider", "Direct"));
        }

        [Fact]
        public void Password_sign_in_shows_the_service_error_for_a_wrong_password()
        {
            string email = (string)NewUser()["Email"];
            var screen = LaunchSignIn();
            screen.Type("entEmailTxtStack", email);
            screen.Tap("loginbutton");
            See(screen, "ConfirmPasswordPage");

            screen.Tap("loginbutton");
            See(screen, "Please enter password");
            screen.Type("entPassword", "wrong1");
            screen.Tap("loginbutton");
            // The service's error text is shown as is, and the app stays on the password page.
            See(screen, "The user name or password is incorrect.");
            Assert.DoesNotContain("EventPage", screen.Show());

            screen.Type("entPassword", "secret1");
            screen.Tap("loginbutton");
            See(screen, "EventPage");
        }

        [Fact]
        public void Sign_in_with_the_service_down_says_so_and_closes_the_loading_popup()
        {
            string email = NewEmail();
            var screen = LaunchSignIn();
            screen.Type("entEmailTxtStack", email);
            // ServiceDown stops the service for these steps, then starts a new, empty one on the
            // same address.
            ServiceDown(() =>
            {
                screen.Tap("loginbutton");
                See(screen, "Sorry! We are unable to connect the server");
                Settle(screen);
                // The loading popup is closed and MainPage is still shown.
                Assert.Contains("MainPage", screen.Show());
            });

            // The restarted service is empty, so the user is created again with the same email.
            NewUser(email);
            screen.Tap("loginbutton");
            See(screen, "ConfirmPasswordPage");
            screen.Type("entPassword", "secret1");
            ServiceDown(() =>
            {
                screen.Tap("loginbutton");
                // The first failure message is already in Printed, so this waits for a second one;
                // Until polls for up to about ten seconds.
                Until(() => screen.Printed.Count(line => line.Contains("Sorry! We are unable to connect the server")) == 2);
                Settle(screen);
                Assert.Contains("ConfirmPasswordPage", screen.Show());
                Assert.DoesNotContain("LoadingPage", screen.Show());
            });
        }

        [Fact]
        public void Forgot_password_sends_it_for_a_known_email_only()
        {
            string email = (string)NewUser()["Email"];
            var screen = LaunchSignIn();
            // The typed email is carried into the reset page.
            screen.Type("entEmailTxtStack", "nobody@example.com");
            screen.Tap("lblForgotPassword");
            See(screen, "PasswordResetPage");
            See(screen, "nobody@example.com");

            screen.Tap("loginbutton");
            // An unknown email is refused by name, and a malformed one with the format message.
            See(screen, "User not found with the given email, Please enter valid email address");
            screen.Type("entEmail", "bad");
            screen.Tap("loginbutton");
            See(screen, "Please enter valid Email ID");

            screen.Type("entEmail", email);
            screen.Tap("loginbutton");
            See(screen, "Password sent to your registered email address");
            // After sending, the app returns to MainPage.
            See(screen, "MainPage");
        }

        [Fact]
        public void Google_sign_in_registers_the_account_and_opens_the_events()
        {
            string email = NewEmail();
            string known = (string)NewUser()["Email"];
            try
            {
                // With no account set, tapping Google must not reach the events within 3 seconds.
                Environment.SetEnvironmentVariable("SIGNIN_ACCOUNT", null);
                var screen = LaunchSignIn();
                screen.Tap("imgGoogle");
                Assert.False(screen.Wait("EventPage", 3));

                Environment.SetEnvironmentVariable("SIGNIN_ACCOUNT", known);
                screen.Tap("imgGoogle");
                See(screen, "You already registered with Direct");

                Environment.SetEnvironmentVariable("SIGNIN_ACCOUNT", email + ";Ann Lee;female");
                screen.Tap("imgGoogle");
                See(screen, "EventPage");
                Settle(screen);
                Assert.Equal("Ann Lee", (string)Profile(email)["Name"]);
                // The account is recorded with the Google provider.
                Assert.Contains("You already registered with Google", Post("api/Account/CheckUserAccount", "Email", email, "LoginProvider", "Direct"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("SIGNIN_ACCOUNT", null);
            }
        }

        [Fact]
        public void Facebook_sign_in_works_from_the_slider_and_from_the_sign_in_page()
        {
            string email = NewEmail();
            string known = (string)NewUser()["Email"];
            try
            {
                Environment.SetEnvironmentVariable("SIGNIN_ACCOUNT", email + ";Bo Chan;male");
                var screen = Launch();
                See(screen, "SliderPage");
                // The slider has its own Facebook button, imgFacebookLogin; MainPage's is
                // imgFacebook.
                screen.Tap("imgFacebookLogin");
                See(screen, "EventPage");
                Settle(screen);
                Assert.Contains("You already registered with Facebook", Post("api/Account/CheckUserAccount", "Email", email, "LoginProvider", "Direct"));

                Environment.SetEnvironmentVariable("SIGNIN_ACCOUNT", known);
                screen = LaunchSignIn();
                screen.Tap("imgFacebook");
                See(screen, "You already registered with Direct");
            }
            finally
            {
                Environment.SetEnvironmentVariable("SIGNIN_ACCOUNT", null);
            }
        }
    }
}
