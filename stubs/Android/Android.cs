// Stand-in for the Android framework (Mono.Android) on this machine, which has no Android: only
// the members that the app's Android head calls. What the phone would show (an activity started,
// a toast) is written as a line on the device's screen, standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Icon { get; set; }
        public string Theme { get; set; }
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Activity : Android.Content.Context
    {
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        /// <summary>The launcher's way in: Android calls OnCreate when it starts the activity.</summary>
        public void PerformCreate(Android.OS.Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
        }
    }
}

namespace Android.Content
{
    public class Context
    {
        readonly HashSet<string> granted = new HashSet<string>();

        public Android.Content.Res.Resources Resources => new Android.Content.Res.Resources(GetType().Assembly);

        internal HashSet<string> GrantedPermissions => granted;

        public virtual void StartActivity(Intent intent)
        {
            Console.WriteLine("[activity] " + intent);
        }
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionChooser = "android.intent.action.CHOOSER";

        public Intent(string action)
        {
            Action = action;
        }

        public string Action { get; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public string Title { get; private set; }
        public Intent Target { get; private set; }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public static Intent CreateChooser(Intent target, string title)
        {
            return new Intent(ActionChooser) { Target = target, Title = title };
        }

        public override string ToString()
        {
            if (Target != null)
                return Title + ": " + Target;
            return Action + " " + Data + " (" + Type + ")";
        }
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        readonly Assembly app;

        internal Resources(Assembly app)
        {
            this.app = app;
        }

        /// <summary>
        /// Opens the file under the app's Resources/raw whose name the app's Resource.Raw class
        /// gives this id.
        /// </summary>
        public Stream OpenRawResource(int id)
        {
            Type raw = app.GetTypes().FirstOrDefault(t => t.Name == "Raw" && t.DeclaringType?.Name == "Resource");
            FieldInfo field = raw?.GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == id);
            if (field == null)
                throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
            string folder = Path.Combine(Path.GetDirectoryName(app.Location), "Resources", "raw");
            string file = Directory.GetFiles(folder, field.Name + ".*").FirstOrDefault();
            if (file == null)
                throw new Resources.NotFoundException(field.Name);
            return File.OpenRead(file);
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;

        Uri(string text)
        {
            this.text = text;
        }

        public static Uri FromFile(Java.IO.File file)
        {
            return new Uri("file://" + file.AbsolutePath);
        }

        public override string ToString() => text;
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public enum BuildVersionCodes
    {
        M = 23,
        P = 28
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Always reports API level 28, unlike Android, which reports the device's own level,
            /// so any check for at least M or P passes here.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    public static class Process
    {
        /// <summary>Raised when the app kills its own process; without a handler the program ends.</summary>
        public static event Action Killed;

        public static int MyPid() => System.Environment.ProcessId;

        public static void KillProcess(int pid)
        {
            // With a Killed handler the program keeps running, unlike Android, where killing the
            // app's own process ends it at once.
            if (pid != MyPid())
                return;
            Console.WriteLine("[process] the app was closed");
            if (Killed != null)
                Killed();
            else
                System.Environment.Exit(0);
        }
    }

    public static class Environment
    {
        /// <summary>
        /// A folder on disk: ANDROID_EXTERNAL_STORAGE, else sdcard under the user's data folder.
        /// </summary>
        public static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                string path = System.Environment.GetEnvironmentVariable("ANDROID_EXTERNAL_STORAGE");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "android-device", "sdcard");
                Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }
    }

    public static class StrictMode
    {
        /// <summary>
        /// The policy is dropped, unlike Android, which applies it to the whole process.
        /// </summary>
        public static void SetVmPolicy(VmPolicy policy)
        {
        }

        public class VmPolicy
        {
            public class Builder
            {
                public VmPolicy Build() => new VmPolicy();
            }
        }
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessNetworkState = "android.permission.ACCESS_NETWORK_STATE";
            public const string Internet = "android.permission.INTERNET";
            public const string AccessWifiState = "android.permission.ACCESS_WIFI_STATE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.Webkit
{
    public class MimeTypeMap
    {
        /// <summary>
        /// Only these four extensions are known and any other gives null, whereas Android's table
        /// covers many more types.
        /// </summary>
        static readonly Dictionary<string, string> types = new Dictionary<string, string>
        {
            { "pdf", "application/pdf" },
            { "jpg", "image/jpeg" },
            { "jpeg", "image/jpeg" },
            { "png", "image/png" },
        };

        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        public static string GetFileExtensionFromUrl(string url)
        {
            string name = url.Split('?', '#')[0];
            int dot = name.LastIndexOf('.');
            return dot < 0 || dot < name.LastIndexOf('/') ? "" : name.Substring(dot + 1);
        }

        public string GetMimeTypeFromExtension(string extension)
        {
            string type;
            return types.TryGetValue(extension.ToLowerInvariant(), out type) ? type : null;
        }
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class Toast
    {
        string text;

        /// <summary>
        /// Context and duration are ignored, unlike Android, where a Long toast stays on screen
        /// longer than a Short one.
        /// </summary>
        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration)
        {
            return new Toast { text = text };
        }

        public void Show()
        {
            Console.WriteLine("[toast] " + text);
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static Android.Content.PM.Permission CheckSelfPermission(Android.Content.Context context, string permission)
        {
            // Only permissions passed to RequestPermissions count as granted, unlike Android,
            // which grants normal ones such as INTERNET at install.
            return context.GrantedPermissions.Contains(permission) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied;
        }
    }
}

namespace Android.Support.V4.App
{
    public static class ActivityCompat
    {
        /// <summary>
        /// The device asks the user, who allows each permission; the result goes back to the
        /// activity's OnRequestPermissionsResult.
        /// </summary>
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
        {
            Console.WriteLine("[permission] requested: " + string.Join(", ", permissions));
            foreach (string permission in permissions)
                activity.GrantedPermissions.Add(permission);
            // The result arrives before RequestPermissions returns, unlike Android, where it comes
            // later, after the dialog.
            activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Android.Content.PM.Permission.Granted).ToArray());
        }
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path)
        {
            AbsolutePath = Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }

        public bool Exists() => System.IO.File.Exists(AbsolutePath) || Directory.Exists(AbsolutePath);

        public bool Delete()
        {
            // A directory gives false and stays, unlike Java's delete, which also removes an empty
            // directory.
            if (!System.IO.File.Exists(AbsolutePath))
                return false;
            System.IO.File.Delete(AbsolutePath);
            return true;
        }

        public bool Mkdirs()
        {
            if (Directory.Exists(AbsolutePath))
                return false;
            Directory.CreateDirectory(AbsolutePath);
            return true;
        }
    }
}
