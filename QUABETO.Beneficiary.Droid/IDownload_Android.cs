/*
 * Downloads files from the server into one folder on external storage, checks for and deletes them
 * there, and opens them in an app the user picks. DownloadFile builds its own request URL from
 * Utils.CLSURL and the file name. It skips the network when a copy exists and ForceDownload is
 * false; otherwise it clears old copies and streams the response body to disk. CheckFileExists,
 * DeleteFileIfExist and FilePath share one naming rule: a name containing none of ".jpg", ".png",
 * ".pdf" or ".jpeg" (in any case) gets ".jpg" appended. OpenFile uses that rule to find the file
 * before launching a view intent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using QUABETO.Beneficiary.Droid;
using QUABETO.Beneficiary;
using Java.IO;

[assembly: Xamarin.Forms.Dependency(typeof(IDownload_Android))]
namespace QUABETO.Beneficiary.Droid
{
    /// <summary>
    /// The assembly attribute above registers this class, so the Xamarin.Forms DependencyService
    /// returns it wherever IDownload is requested.
    /// </summary>
    public class IDownload_Android : IDownload
    {
        /// <summary>
        /// Static, so every instance and method here resolves files under the same folder at the
        /// root of external storage.
        /// </summary>
        public static string docsPath = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath + "/TNBeneficiary/";
        public string GetData()
        {
            return "I came from the Android project!";
        }
        /// <summary>
        /// Returns two flags. Index 0 is true when the file is on disk afterwards, either already
        /// present and not forced, or written from a success response. Index 1 is true when an
        /// exception occurred.
        /// </summary>
        public async Task<List<bool>> DownloadFile(string requestURI, string FileName, bool ForceDownload = true, string DownloadFileName = "", string FileType = "")
        {
            #region Variables
            List<bool> flags = new List<bool>() { false, false };
            // The passed requestURI is replaced, and innerFolder is always empty; for example
            // FileName "a.pdf" and FileType "x" give
            // "api/Downloads/DownloadFile?fileName=a.pdf&innerFolder=&type=x" after the base URL.
            requestURI = Utils.CLSURL + string.Format("api/Downloads/DownloadFile?fileName={0}&innerFolder={1}&type={2}", FileName, "", FileType);
            #endregion
            // Returns {true, false} with no network call; with the default ForceDownload of true
            // this branch never runs.
            if (CheckFileExists(FileName) && ForceDownload == false)
            {
                flags[0] = true;
                return flags;
            }

            // Removes the copy under the server name; when DownloadFileName is given, the result
            // is stored under that name instead, so that copy is removed too.
            DeleteFileIfExist(FileName);

            if (!string.IsNullOrEmpty(DownloadFileName))
            {
                DeleteFileIfExist(DownloadFileName);
                FileName = DownloadFileName;
            }

            using (var httpClient = new HttpClient())
            {
                httpClient.BaseAddress = new Uri(Utils.CLSURL);

                var httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, requestURI);
                HttpResponseMessage response = null;
                FileStream fstream = null;
                try
                {
                    Utils objUtils = new Utils();
                    // The timeout in seconds comes from the PostTimeOut property of a fresh Utils
                    // instance.
                    httpClient.Timeout = TimeSpan.FromSeconds(objUtils.PostTimeOut);

                    // ResponseHeadersRead returns once headers arrive, so CopyToAsync below
                    // streams the body to disk without buffering it in memory first.
                    response = await httpClient.SendAsync(httpRequestMessage, HttpCompletionOption.ResponseHeadersRead);
                    // These four statuses are turned into exceptions so they reach the catch and
                    // set flags[1]; for example 503 yields {false, true}, while a 404 falls to the
                    // else branch and yields {false, false}.
                    if (response.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable || response.StatusCode == System.Net.HttpStatusCode.Gone || response.StatusCode == System.Net.HttpStatusCode.InternalServerError || response.StatusCode == System.Net.HttpStatusCode.RequestTimeout)
                    {
                        throw new Exception(response.StatusCode.ToString());
                    }
                    if (response.IsSuccessStatusCode)
                    {
                        // FileMode.Create truncates any file of the same name. The name takes the
                        // same extension rule as CheckFileExists.
                        fstream = new FileStream(FilePath(FileName), FileMode.Create, FileAccess.Write, FileShare.None);
                        await response.Content.CopyToAsync(fstream);
                        fstream.Close();

                        flags[0] = true;
                    }
                    else
                    {
                        flags[0] = false;
                    }
                }
                catch (Exception)
                {
                    flags[1] = true;
                    // A body cut off while copying leaves no partial file to be reused later.
                    if (fstream != null)
                        fstream.Dispose();
                    DeleteFileIfExist(FileName);
                }
                finally
                {
                    if (response != null)
                        response.Dispose();
                    if (fstream != null)
                        fstream.Dispose();
                }
            }
            return flags;
        }

        /// <summary>
        /// The extension test is a case-insensitive substring match, so "Doc.PDF" is looked up as
        /// is and "photo" as "photo.jpg".
        /// </summary>
        public bool CheckFileExists(string FileName)
        {
            var status = false;
            Java.IO.File file;
            if (FileName.ToLower().Contains(".jpg") || FileName.ToLower().Contains(".png") || FileName.ToLower().Contains(".pdf") || FileName.ToLower().Contains(".jpeg"))
            {
                 file = new Java.IO.File(docsPath + "/" + FileName);

            }
            else
            {
                 file = new Java.IO.File(docsPath + "/" + FileName + ".jpg");

            }
            if (file.Exists())
            {
                status = true;
            }
            return status;
        }

        /// <summary>
        /// Returns true unless an exception is thrown, whether or not a file existed or was
        /// deleted.
        /// </summary>
        public bool DeleteFileIfExist(string FileName)
        {
            var status = false;
            try
            {
                status = true;
                Java.IO.File file;
                if (FileName.ToLower().Contains(".jpg") || FileName.ToLower().Contains(".png") || FileName.ToLower().Contains(".pdf") || FileName.ToLower().Contains(".jpeg"))
                {
                     file = new Java.IO.File(docsPath + "/" + FileName);

                }
                else
                {
                     file = new Java.IO.File(docsPath + "/" + FileName + ".jpg");

                }
                if (file.Exists())
                {
                    file.Delete();
                }

            }
            catch (Exception ex)
            {
                status = false;
            }
            return status;
        }

        /// <summary>
        /// The path of a file in the folder, with ".jpg" appended to names without a .jpg, .png,
        /// .pdf or .jpeg substring, as CheckFileExists and DeleteFileIfExist look it up.
        /// </summary>
        string FilePath(string FileName)
        {
            if (FileName.ToLower().Contains(".jpg") || FileName.ToLower().Contains(".png") || FileName.ToLower().Contains(".pdf") || FileName.ToLower().Contains(".jpeg"))
            {
                return GetFolderPath() + "/" + FileName;
            }
            return GetFolderPath() + "/" + FileName + ".jpg";
        }

        /// <summary>
        /// Creates the folder if it is missing and ignores any failure, returning docsPath either
        /// way; FilePath calls it, so the folder is made before DownloadFile opens its FileStream.
        /// </summary>
        public string GetFolderPath()
        {
            Java.IO.File folder = new Java.IO.File(docsPath);
            try
            {
                if (!folder.Exists())
                {
                    folder.Mkdirs();
                }
            }
            catch (Exception)
            {


            }
            return docsPath;
        }
        /// <summary>
        /// Returns false when no file matches the naming rule, or when starting the activity
        /// throws. It contains no await, so it completes synchronously.
        /// </summary>
        public async Task<bool> OpenFile(string fileName)
        {
            var status = false;
            string filePath = FilePath(fileName);
            if (!CheckFileExists(fileName))
            {
                return status;
            }
            try
            {

                Java.IO.File file = new Java.IO.File(filePath);

                Android.Net.Uri path = Android.Net.Uri.FromFile(file);
                string extension = Android.Webkit.MimeTypeMap.GetFileExtensionFromUrl(Android.Net.Uri.FromFile(file).ToString());
                string mimeType = Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension);

                Intent intent = new Intent(Intent.ActionView);
                intent.SetDataAndType(path, mimeType);
                // A chooser is shown even when only one app can handle the type.
                Xamarin.Forms.Forms.Context.StartActivity(Intent.CreateChooser(intent, "Choose App"));
                status = true;

            }
            catch (Exception)
            {
                // Any exception from building or starting the intent shows this message, whatever
                // the file type.
                Toast.MakeText(Xamarin.Forms.Forms.Context, "No Application Available to View PDF", ToastLength.Short).Show();
            }
            return status;
        }


    }
}
