// A stand-in for Android: the device, its activities and the AndroidX activity, doing only what Routines.Droid calls.
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
    }

    public class Activity
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        readonly List<View> views = new List<View>();

        internal Device Device;

        public Resources Resources { get; internal set; }

        public PackageManager PackageManager { get; internal set; }

        /// <summary>
        /// Empty here, so a subclass that skips base.OnCreate goes unnoticed, unlike Android, which
        /// throws SuperNotCalledException.
        /// </summary>
        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public void SetContentView(int layoutResID)
        {
            views.Clear();
            // Only elements with an android:id become views, and only their enabled attribute is
            // read, so android:text and every other attribute are ignored, unlike Android, which
            // inflates every element with all its attributes.
            foreach (XElement element in XDocument.Load(Resources.GetLayout(layoutResID)).Descendants())
            {
                string id = (string)element.Attribute(android + "id");
                if (id == null) continue;
                string className = element.Name.LocalName.Split('.').Last();
                View view = (View)Activator.CreateInstance(typeof(View).Assembly.GetTypes().Single(t => t.Name == className));
                view.Id = Resources.GetIdentifier(id.Substring(id.IndexOf('/') + 1), "Id");
                view.Enabled = (string)element.Attribute(android + "enabled") != "false";
                view.Resources = Resources;
                views.Add(view);
            }
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)views.Find(view => view.Id == id);
        }

        public void StartActivity(Intent intent)
        {
            Device.Start(intent);
        }
    }

    /// <summary>
    /// The phone: its installed packages, each with the links (scheme://host) that its activities answer, and the intents started on it.
    /// </summary>
    public class Device
    {
        internal readonly Dictionary<string, string[]> Packages = new Dictionary<string, string[]>();

        public List<Intent> Started { get; } = new List<Intent>();

        public void Install(string packageName, params string[] links)
        {
            Packages[packageName] = links;
        }

        // As Android's launcher does: creates the activity marked MainLauncher and calls its OnCreate.
        public Activity Launch(Assembly app)
        {
            Type main = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Activity activity = (Activity)Activator.CreateInstance(main);
            activity.Device = this;
            activity.Resources = new Resources(app);
            activity.PackageManager = new PackageManager(this, Path.Combine(activity.Resources.Folder, "Properties", "AndroidManifest.xml"));
            activity.OnCreate(null);
            return activity;
        }

        internal void Start(Intent intent)
        {
            string link = intent.Data.Scheme + "://" + intent.Data.Host;
            if (!Packages.Values.Any(links => links.Contains(link, StringComparer.OrdinalIgnoreCase)))
                throw new ActivityNotFoundException();
            Started.Add(intent);
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity
    {
    }
}

namespace Android.OS
{
    public class Bundle
    {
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
