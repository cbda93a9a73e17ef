using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using Xamarin.Forms.Platform.Android;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrilaDex.Tests
{
    /// <summary>
    /// The service stand-in on a free local port, with the app's address settings pointed at it,
    /// and the phone's launcher; one app runs at a time, as on a phone.
    /// </summary>
    public static class TestPhone
    {
        static WebApplication service;
        static readonly HttpClient http = new HttpClient();
        public static readonly string Url;

        static TestPhone()
        {
            // The app, the service and the tests share this process's thread pool.
            ThreadPool.SetMinThreads(32, 32);
            // The app's own standard input is empty, as on a phone.
            Console.SetIn(TextReader.Null);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            Environment.SetEnvironmentVariable("BRILADEX_URL4", Url);
            Environment.SetEnvironmentVariable("BRILADEX_URL6", "http://[::1]:" + port + "/");
            Environment.SetEnvironmentVariable("SIGNIN_ACCOUNT", null);
            service = AppService.Program.Start(Url, NewFolder());
        }

        /// <summary>
        /// Runs the steps with the service stopped, as when the phone cannot reach it, then starts a
        /// new, empty service on the same address.
        /// </summary>
        public static void ServiceDown(Action steps)
        {
            service.StopAsync().Wait();
            try
            {
                steps();
            }
            finally
            {
                service = AppService.Program.Start(Url, NewFolder());
            }
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "BrilaDexTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string NewEmail()
        {
            return "u" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@example.com";
        }

        public static Screen Launch(string device = null, string link = null)
        {
            return Launcher.Phone.Launch(device ?? NewFolder(), link);
        }

        /// <summary>
        /// Opens MainPage from the slider of a new launch.
        /// </summary>
        public static Screen LaunchSignIn(string device = null)
        {
            var screen = Launch(device);
            See(screen, "SliderPage");
            screen.Tap("imgLogin");
            See(screen, "MainPage");
            return screen;
        }

        /// <summary>
        /// Signs in with a password through MainPage and ConfirmPasswordPage, as the user would, and
        /// waits until the events page has loaded the profile and the events.
        /// </summary>
        public static Screen SignIn(string email, string device = null, string link = null)
        {
            var screen = Launch(device, link);
            See(screen, "SliderPage");
            screen.Tap("imgLogin");
            screen.Type("entEmailTxtStack", email);
            screen.Tap("loginbutton");
            See(screen, "ConfirmPasswordPage");
            screen.Type("entPassword", "secret1");
            screen.Tap("loginbutton");
            See(screen, "EventPage");
            Settle(screen);
            return screen;
        }

        public static void See(Screen screen, string text)
        {
            Assert.True(screen.Wait(text), "not seen: " + text + Environment.NewLine + screen.Show() + string.Join(Environment.NewLine, screen.Printed));
        }

        /// <summary>
        /// Waits until the page's calls have answered: no loading popup, and the events page no
        /// longer in its first state, where the empty list and the no-events panel both show.
        /// </summary>
        public static void Settle(Screen screen)
        {
            for (int i = 0; i < 100 && (screen.Show().Contains("LoadingPage") || screen.Show().Contains("list lstView: 0 rows")); i++)
                Thread.Sleep(100);
            Thread.Sleep(500);
        }

        /// <summary>
        /// Opens the first event's details and its menu.
        /// </summary>
        public static void OpenEventMenu(Screen screen, string eventName)
        {
            See(screen, eventName);
            screen.Row("lstView", 0);
            See(screen, "EventDetailsPage: " + eventName);
            Settle(screen);
            screen.Tap("Settings");
            See(screen, "AlbumSettingsPage");
        }

        public static string Post(string path, params string[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < fields.Length; i += 2)
                form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            return http.PostAsync(Url + path, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
        }

        public static string Get(string path)
        {
            return http.GetStringAsync(Url + path).Result;
        }

        /// <summary>
        /// A user signed up with the service, with the password as the app sends it; answers the profile.
        /// </summary>
        public static JObject NewUser(string email = null)
        {
            email = email ?? NewEmail();
            string password = "secret1PASSWORD_SUFFIX_PLACEHOLDER";
            Post("api/Account/AddUserProfile", "Email", email, "Password", password, "ConfirmPassword", password);
            return Profile(email);
        }

        public static JObject Profile(string email)
        {
            return JObject.Parse(Post("api/Account/GetUserProfilePost", "Email", email, "DeviceID", "test", "DeviceOS", "Android"));
        }

        /// <summary>
        /// Creates an event owned by the user and answers its id.
        /// </summary>
        public static long NewEvent(JObject owner, string name)
        {
            Post("api/Album/AddUpdateAlbum", "AlbumName", name, "UserId", (string)owner["Id"]);
            return JArray.Parse(Post("api/Album/GetUserAlbums", "Email", (string)owner["Email"]))
                .Last(a => (string)a["AlbumName"] == name)["AlbumID"].Value<long>();
        }

        public static void Join(JObject member, JObject owner, long eventId)
        {
            Post("api/Album/AddUserToAlbum", "ReferralCode", (string)owner["ReferralCode"], "EventID", eventId.ToString(), "Email", (string)member["Email"]);
        }

        /// <summary>
        /// Uploads files as the app does and answers the event's items.
        /// </summary>
        public static JArray Upload(JObject user, long eventId, params string[] fileNames)
        {
            using (var content = new MultipartFormDataContent())
            {
                foreach (var fileName in fileNames)
                {
                    var part = new ByteArrayContent(new byte[] { 1, 2, 3 });
                    part.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment") { FileName = fileName };
                    content.Add(part);
                }
                var response = http.PostAsync(Url + "api/Upload/UploadImagesVideosBasedOnUserData?userId=" + user["Id"] + "&albumId=" + eventId, content).Result;
                return JArray.Parse(response.Content.ReadAsStringAsync().Result);
            }
        }

        public static JObject Event(long eventId, string email)
        {
            return JObject.Parse(Get("api/Album/GetUserAlbumByIDAndEmail?albumID=" + eventId + "&email=" + Uri.EscapeDataString(email)));
        }

        /// <summary>
        /// The name the screen reads off an item's image: its file name without the extension.
        /// </summary>
        public static string ImageName(JToken item)
        {
            return Path.GetFileNameWithoutExtension(new Uri((string)item["AlbumItemPath"]).AbsolutePath);
        }

        /// <summary>
        /// Files of the device's shared storage, e.g. "Pictures/Trip/p1.jpg".
        /// </summary>
        public static void PutFiles(string device, params string[] paths)
        {
            foreach (var path in paths)
            {
                string file = Path.Combine(device, "sdcard", path);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
            }
        }

        public static void Until(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            Assert.True(condition());
        }
    }
}
