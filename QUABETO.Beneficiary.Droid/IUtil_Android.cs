/*
 * Android side of IUtil, registered with the DependencyService. It ends the process, hands out
 * SQLite connections, and requests or checks runtime permissions. The database ships as a raw
 * resource and is copied once into local app data. Because the copy happens only when the file is
 * absent, later writes survive restarts.
 */
using System;
using System.Collections.Generic;
using QUABETO.Beneficiary.Droid;
using QUABETO.Beneficiary;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using System.IO;
using SQLite;
using Android.Support.V4.Content;
using Android.App;
using Android.Support.V4.App;
using System.Linq;

[assembly: Xamarin.Forms.Dependency(typeof(IUtil_Android))]
namespace QUABETO.Beneficiary.Droid
{
    public class IUtil_Android : IUtil
    {
        public void Close_App()
        {
            // KillProcess on the app's own pid ends it at once, without running activity lifecycle
            // callbacks.
            Android.OS.Process.KillProcess(Android.OS.Process.MyPid()); // closes the app
        }

        /// <summary>
        /// Has no body, so exceptions passed here are discarded.
        /// </summary>
        public void LogError(Exception ex)
        {
        }

        /// <summary>
        /// Gets a SQLiteAsyncConnection
        /// </summary>
        /// <returns></returns>
        public SQLiteAsyncConnection GetAsyncConnection()
        {
            var sqliteFilename = "Sample_DB.db3";
            #region Variables
            string documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            #endregion

            #region Variables
            string path = Path.Combine(documentsPath, sqliteFilename);
            #endregion
            // The bundled database is copied only on first use; an existing file is never
            // overwritten.
            if (!File.Exists(path))
            {
                Stream stream = Xamarin.Forms.Forms.Context.Resources.OpenRawResource(Resource.Raw.Sample_DB);
                FileStream writeStream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write);
                ReadWriteStream(stream, writeStream);
            }

            // ReadWrite without the Create flag relies on the file copied above; the final true
            // stores DateTime values as ticks.
            return new SQLiteAsyncConnection(path, SQLiteOpenFlags.ReadWrite, true);
        }

        /// <summary>
        /// Copies 256 bytes at a time until Read returns 0, then closes both streams, so callers
        /// must not reuse them.
        /// </summary>
        private void ReadWriteStream(Stream readStream, Stream writeStream)
        {
            int Length = 256;
            Byte[] buffer = new Byte[Length];
            int bytesRead = readStream.Read(buffer, 0, Length);
            // write the required bytes
            while (bytesRead > 0)
            {
                writeStream.Write(buffer, 0, bytesRead);
                bytesRead = readStream.Read(buffer, 0, Length);
            }
            readStream.Close();
            writeStream.Close();
        }

        public void GetPermission()
        {
            try
            {
                // Runtime permission prompts exist only from API 23 (Marshmallow); below that this
                // method does nothing.
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
                {
                    string[] storagePermissions = new string[]
                    {
                        Android.Manifest.Permission.AccessNetworkState,
                        Android.Manifest.Permission.Internet,
                        Android.Manifest.Permission.AccessWifiState,   
                        Android.Manifest.Permission.WriteExternalStorage,
                        Android.Manifest.Permission.ReadExternalStorage
                    };
                    Android.App.Activity activity = Xamarin.Forms.Forms.Context as Android.App.Activity;
                    List<string> _lstStringPermission = new List<string>();
                    foreach (string permm in storagePermissions)
                    {
                        // Only permissions not yet granted are collected, so the dialog lists just
                        // the missing ones.
                        if (ContextCompat.CheckSelfPermission(activity, permm) != Android.Content.PM.Permission.Granted)
                        {
                            _lstStringPermission.Add(permm);
                        }
                    }

                    if (_lstStringPermission != null && _lstStringPermission.Count > 0)
                    {
                        // The request code is the number of missing permissions, e.g. 2 missing
                        // gives code 2; the result arrives in
                        // MainActivity.OnRequestPermissionsResult.
                        ActivityCompat.RequestPermissions(activity, _lstStringPermission.ToArray(), _lstStringPermission.Count);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Returns true only when both external storage permissions are granted; a single denial
        /// makes it false.
        /// </summary>
        public bool CheckStoragePermission()
        {
            var status = true;

            Android.App.Activity activity = Xamarin.Forms.Forms.Context as Android.App.Activity;
            string[] storagePermissions = new string[]
                    {
                        Android.Manifest.Permission.WriteExternalStorage,
                        Android.Manifest.Permission.ReadExternalStorage
                    };
            foreach (string permm in storagePermissions)
            {
                if (ContextCompat.CheckSelfPermission(activity, permm) != Android.Content.PM.Permission.Granted)
                {
                    status = false;
                }
            }
            return status;
        }
    }
}
