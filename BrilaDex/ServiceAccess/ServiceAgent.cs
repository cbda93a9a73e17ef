/*
 * Sends every HTTP request for the service classes and returns the response body as text. Each
 * call first probes URL6 for up to 2000 ms and uses it as the base address if it is reachable,
 * otherwise URL4. It then builds a fresh HttpClient, sends a GET, or a POST or PUT with
 * form-encoded fields, and disposes the client. The body is read whatever the status code, so
 * error replies reach callers as ordinary text. A caught timeout yields the fixed retry text, and
 * any other caught exception yields an empty string, which callers turn into null.
 */
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace BrilaDex.ServiceAccess
{
    class ServiceAgent
    {
        /// <summary>
        /// Both addresses are read once, when the class is first used, from the global constants.
        /// </summary>
        static string URL4 = Helper.GlobalConstants.ServiceURL4;
        static string URL6 = Helper.GlobalConstants.ServiceURL6;
        public async static Task<string> ExecuteGetService(string tokenValue, string serviceUrl)
        {
            string baseUrl = string.Empty;
            string result = string.Empty;

            try
            {
                // The probe runs before every request, so each call can take up to 2000 ms longer
                // when URL6 does not answer.
                if (await CrossConnectivity.Current.IsReachable(URL6, 2000))
                {
                    baseUrl = URL6;
                }
                else
                {
                    baseUrl = URL4;
                }

                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri(baseUrl);
                    // 30 seconds; when this elapses HttpClient throws TaskCanceledException, which
                    // maps to the retry text below.
                    client.Timeout = new TimeSpan(0, 0, 30);

                    client.DefaultRequestHeaders.Accept.Clear();
                    // The scheme is sent as given, with the token as its parameter; every token
                    // passed in the shown callers is string.Empty.
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("bearer", tokenValue);
                    // The status code is not checked, so a 4xx or 5xx body is returned just like a
                    // successful one.
                    result = await (await client.GetAsync(serviceUrl))
                        .Content.ReadAsStringAsync();
                }

                return result;
            }
            catch (TaskCanceledException e)
            {
                // Returned as a normal string, so callers pass it on as if it were a server reply.
                return "Plese try again";
            }
            catch (Exception e)
            {
                // An empty string is the failure signal that every caller maps to null.
                return string.Empty;
            }
        }
        public async static Task<string> ExecutePostService(string token, string serviceUrl, KeyValuePair<string, string>[] contentKeyValuePair)
        {
            string baseUrl = string.Empty;
            string result = string.Empty;
            try
            {
                if (await CrossConnectivity.Current.IsReachable(URL6, 2000))
                {
                    baseUrl = URL6;
                }
                else
                {
                    baseUrl = URL4;
                }

                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri(baseUrl);
                    client.Timeout = new TimeSpan(0, 0, 30);

                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("bearer", token);
                    // Encodes the pairs as application/x-www-form-urlencoded, e.g. AlbumName "My
                    // Trip" becomes AlbumName=My+Trip.
                    var content = new FormUrlEncodedContent(contentKeyValuePair);
                    result = await (await client.PostAsync(serviceUrl, content))
                        .Content.ReadAsStringAsync();

                }

                return result;
            }
            catch (TaskCanceledException e)
            {
                return "Plese try again";
               
            }
            catch (Exception e)
            {
                return string.Empty;
            }
        }

        public async static Task<string> ExecutePutService(string token, string serviceUrl, KeyValuePair<string, string>[] contentKeyValuePair)
        {
            string baseUrl = string.Empty;
            // Here the reachability probe runs before the try, so an exception thrown by it is not
            // caught by this method.
            if (await CrossConnectivity.Current.IsReachable(URL6, 2000))
            {
                baseUrl = URL6;
            }
            else
            {
                baseUrl = URL4;
            }
            string result = string.Empty;
            try
            {
                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri(baseUrl);
                    client.Timeout = new TimeSpan(0, 0, 30);

                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("bearer", token);
                    var content = new FormUrlEncodedContent(contentKeyValuePair);
                    result = await (await client.PutAsync(serviceUrl, content))
                        .Content.ReadAsStringAsync();

                }

                return result;
            }
            catch (TaskCanceledException e)
            {
                return "Plese try again";

            }
            catch (Exception e)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Overload with no token: it sets neither an Authorization header nor a timeout, so
        /// HttpClient's default of 100 seconds applies. It is used for the token, sign-up and
        /// forgot-password calls.
        /// </summary>
        public async static Task<string> ExecutePostService(string serviceUrl, KeyValuePair<string, string>[] contentKeyValuePair)
        {
           
            string baseUrl = string.Empty;
            string result = string.Empty;

            try
            {
                if (await CrossConnectivity.Current.IsReachable(URL6, 2000))
                {
                    baseUrl = URL6;
                }
                else
                {
                    baseUrl = URL4;
                }
                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri(baseUrl);

                    var content = new FormUrlEncodedContent(contentKeyValuePair);
                    result = await (await client.PostAsync(serviceUrl, content))
                        .Content.ReadAsStringAsync();

                }

                return result;
            }
            catch (TaskCanceledException e)
            {
                return "Plese try again";

            }
            catch (Exception e)
            {
                return string.Empty;
            }
        
        }
    }
}
