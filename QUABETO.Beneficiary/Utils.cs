/*
 * Holds the app's shared settings and its HTTP layer. HttpRequestResponse (GET) and PostRequest
 * (POST) both run CheckInternetConnection first, then start the request on a worker task that
 * races a delay. A timeout or a failure cancels the attempt and retries once before the error is
 * thrown. Static fields hold the base URL and the user-facing messages. Timeouts and the attempt
 * count are per-instance fields, so each new Utils starts from the defaults.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace QUABETO.Beneficiary
{

    public class Utils
    {
        /// <summary>
        /// Ends in a slash because endpoint paths such as api/login/... are appended to it
        /// directly.
        /// </summary>
        public static string CLSURL = "https://api.example/QUABETO.Beneficiary.WEB_API/";
        public static string err_timeout = "Failed to process your request, possibly due to slow or no internet connection. Please try again.";
        public static string err_noconnection = "No Internet Connection. We can not detect any internet connectivity. Please check your internet connection and try again.";
        public static string err_exception = "Please try after sometime.";
        public static string HostCheckDomain = "www.google.com";
        public static string App_Name = "Beneficiary";
        public static string AlertHeader = "APP SAYS";

        /// <summary>
        /// Computed once, when the type is first used, through
        /// QUABETO.Common.Utils.GetEncryptedKey.
        /// </summary>
        public static string token = QUABETO.Common.Utils.GetEncryptedKey("YOUR_SECRET_KEY", "YOUR_SECRET_KEY");


        public int GetTimeOut = 10;
        public int PostTimeOut = 30;
        /// <summary>
        /// Total attempts, the first one included. Timeouts are in seconds, so with 2 attempts a
        /// GET can wait about 2 × 10 = 20 seconds before its last timeout is thrown.
        /// </summary>
        private int RepeatCount = 2;

        /// <summary>Sends a text message to a mobile through the SMS gateway; throws when the gateway refuses it.</summary>
        public static async Task SendSms(string mobile, string message)
        {
            // The mobile number is concatenated as given, while the message is URL-encoded.
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.
            Create("https://alerts.solutionsinfini.com/api/v4/?method=sms&api_key=YOUR_API_KEY&to=" + mobile + "&sender=SENDID&message=" + System.Web.HttpUtility.UrlEncode(message) + "&unicode=1");
            // The gateway is awaited, so the main thread is free until it answers.
            using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)await request.GetResponseAsync())
            using (System.IO.Stream s = response.GetResponseStream())
            using (System.IO.StreamReader readStream = new System.IO.StreamReader(s))
            {
                // Only the first line of the reply is read, and it is dropped, so the outcome
                // rests on the HTTP status alone.
                await readStream.ReadLineAsync();
            }
        }

        /// <summary>
        /// Returns the raw response body whatever its status code. A timeout and a failed request
        /// both surface as NetworkTimeoutException: the first causes a retry with a new client, and
        /// the one on the last attempt is thrown.
        /// </summary>
        public async Task<string> HttpRequestResponse(string url)
        {
            int count = 1;
            try
            {

                string responseJson = string.Empty;
                // CheckInternetConnection returns true or throws, so this branch is always taken
                // unless the method exits by exception.
                if (await CheckInternetConnection())
                {
                    while (count <= RepeatCount)
                    {
                        var cts = new CancellationTokenSource();
                        var ct = cts.Token;
                        HttpClient client = null;
                        // Outside iOS a handler makes gzip and deflate replies decompress
                        // automatically; on iOS a default HttpClient is used.
                        if (Xamarin.Forms.Device.RuntimePlatform != Xamarin.Forms.Device.iOS)
                        {
                            HttpClientHandler handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate };
                            client = new HttpClient(handler);
                        }
                        else
                        {
                            client = new HttpClient();
                        }
                        using (client)
                        {
                            try
                            {
                                // The blocking .Result calls run inside Task.Run, so the awaited
                                // race below waits on them instead of the calling thread.
                                var task = Task.Run(() =>
                                {
                                    client.DefaultRequestHeaders.Add("Accept", "application/json");
                                    HttpResponseMessage response = client.GetAsync(url, ct).Result;
                                    responseJson = response.Content.ReadAsStringAsync().Result;
                                }, ct);

                                try
                                {
                                    // If the GetTimeOut delay ends first, the token is cancelled
                                    // and a timeout is thrown. The inner catch doesn't handle it,
                                    // so it reaches the retry logic below.
                                    if (await Task.WhenAny(task, Task.Delay(TimeSpan.FromSeconds(GetTimeOut))) != task)
                                    {
                                        cts.Cancel();
                                        throw new NetworkTimeoutException(err_timeout);
                                    }
                                    // The task has ended, so Wait only rethrows its failure.
                                    task.Wait();
                                    break;
                                }
                                catch (AggregateException)
                                {
                                    // A faulted request, such as an HttpRequestException from
                                    // GetAsync, is reported as a timeout too.
                                    throw new NetworkTimeoutException(err_timeout);
                                }
                            }
                            catch (Exception ex)
                            {
                               
                                // On attempt 1 of 2 the error is swallowed and the loop runs
                                // again; on attempt 2 it leaves the method.
                                if (count == RepeatCount)
                                {
                                    throw ex;
                                }
                                count++;
                            }
                        }
                        cts.Dispose();
                    }
                }
                return responseJson;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends PostData as a StringContent body and returns the response body only for a success
        /// status.
        /// </summary>
        public async Task<string> PostRequest(string url, string PostData, int Timeout = 0)
        {
            string Output = string.Empty;
            int count = 1;

            try
            {
                if (await CheckInternetConnection())
                {
                    while (count <= RepeatCount)
                    {
                        var cts = new CancellationTokenSource();
                        var ct = cts.Token;
                        HttpClient client = null;
                        if (Xamarin.Forms.Device.RuntimePlatform != Xamarin.Forms.Device.iOS)
                        {
                            HttpClientHandler handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate };
                            client = new HttpClient(handler);
                        }
                        else
                        {
                            client = new HttpClient();
                        }
                        using (client)
                        {
                            // A Timeout of 0 selects PostTimeOut, and the value is overwritten, so
                            // both attempts use 30 seconds.
                            if (Timeout == 0)
                            {
                                Timeout = PostTimeOut;
                            }
                            try
                            {
                                var task = Task.Run(() =>
                                {
                                    var StrContent = new StringContent(PostData);
                                    var response = client.PostAsync(url, StrContent, ct).Result;

                                    // A failing status is not an error here: the task ends
                                    // normally, the loop breaks, no retry follows and Output stays
                                    // empty.
                                    if (response.IsSuccessStatusCode)
                                    {
                                        Output = response.Content.ReadAsStringAsync().Result;
                                    }
                                }, ct);

                                try
                                {
                                    if (await Task.WhenAny(task, Task.Delay(TimeSpan.FromSeconds(Timeout))) != task)
                                    {
                                        cts.Cancel();
                                        throw new NetworkTimeoutException(err_timeout);
                                    }
                                    // The task has ended, so Wait only rethrows its failure.
                                    task.Wait();
                                    break;
                                }
                                catch (AggregateException)
                                {
                                    throw new NetworkTimeoutException(err_timeout);
                                }
                            }
                            catch (Exception ex)
                            {
                                if (count == RepeatCount)
                                {
                                    throw ex;
                                }
                                count++;
                            }
                        }
                        cts.Dispose();
                    }
                }
                return Output;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Throws NoInternetExcepiton when the device has no connection, and
        /// NetworkTimeoutException when HostCheckDomain doesn't answer on port 80 within 5000 ms.
        /// </summary>
        public async Task<bool> CheckInternetConnection()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                throw new NoInternetExcepiton(err_noconnection);
            }
            else if (!await CrossConnectivity.Current.IsRemoteReachable(HostCheckDomain, 80, 5000))
            {
                throw new NetworkTimeoutException(err_timeout);
            }

            return true;
        }
    }
}
