/*
 * Signs a user in through an external provider: the AuthenticationBAL call runs under Task.Run,
 * and its string reply is sorted by substring checks before any JSON parsing. On success it stores
 * the email and access token in GlobalConstants and Application Properties, then opens EventPage
 * modally; any other outcome shows a long toast. Open popups are dismissed on each path.
 */
using System;
using System.Threading.Tasks;
using BrilaDex.CustomControls;
using BrilaDex.ServiceAccess;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Xamarin.Auth;
using Xamarin.Forms;

namespace BrilaDex.Helper
{
    public class LoginHelper
    {

        /// <summary>
        /// Because this is async void, callers cannot await it or observe failures, so every
        /// exception is handled in the catch below.
        /// </summary>
        public static async void GetLoginDetails(string Email, string provider, string name, string gender, string photoPath)
        {
            try
            {
                var userResult = await Task.Run(() => AuthenticationBAL.RegisterAndLoginExternalUser(Email, provider, name, photoPath, gender));

                if (!string.IsNullOrEmpty(userResult))
                {
                    // Both plain-text checks run before parsing as SocialLoginModel; the
                    // already-registered reply is instead read as RootObject to get its Message.
                    if (userResult.Contains("Please enter valid details"))
                        ShareMemoryToast.LongMessage(@"Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                    else if (userResult.Contains("You already registered with"))
                        ShareMemoryToast.LongMessage(JsonConvert.DeserializeObject<Models.RootObject>(userResult).Message);
                    else
                    {
                        var result = JsonConvert.DeserializeObject<Models.SocialLoginModel>(userResult);
                        // Success needs both error fields to be null; otherwise the toast shows
                        // error_description, or error when the description is null.
                        if (result.error == null && result.error_description == null)
                        {
                            GlobalConstants.Variable_Email = Email;
                            GlobalConstants.Variable_Token = result.access_token;
                            Application.Current.Properties["Email"] = Email;
                            await Application.Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new EventPage()));
                        }
                        else
                            ShareMemoryToast.LongMessage(result.error_description ?? result.error);
                    }
                    await PopupNavigation.PopAllAsync(true);
                }
                else
                {
                    await PopupNavigation.PopAllAsync(true);
                    ShareMemoryToast.LongMessage(@"Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
                }
                await PopupNavigation.PopAllAsync(true);
            }
            catch (Exception ex)
            {
                // This also catches JSON and navigation failures and shows the exception message
                // as a toast.
                await PopupNavigation.PopAllAsync(true);
                ShareMemoryToast.LongMessage(ex.Message);
            }
        }
    }
}
