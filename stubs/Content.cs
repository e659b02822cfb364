// A stand-in for Android: intents, links, the package manager and the app's resources, doing only what Routines.Droid calls.
using Android.App;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Content
{
    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        /// <summary>
        /// Drops the action, unlike Android's Intent, which keeps it.
        /// </summary>
        public Intent(string action, Android.Net.Uri uri)
        {
            Data = uri;
        }

        public Android.Net.Uri Data { get; }
    }

    public class ActivityNotFoundException : Exception
    {
    }
}

namespace Android.Content.PM
{
    public class PackageManager
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        readonly Device device;
        readonly string[] queries;

        // Since Android 11 an app sees only the packages that its manifest names in <queries>.
        internal PackageManager(Device device, string manifest)
        {
            this.device = device;
            // Reads only <package> entries, not <intent> ones, which Android 11 also honours.
            queries = XDocument.Load(manifest).Root.Elements("queries").Elements("package").Select(p => (string)p.Attribute(android + "name")).ToArray();
        }

        /// <summary>
        /// Ignores flags and returns nothing, unlike Android, which gives a PackageInfo.
        /// </summary>
        public void GetPackageInfo(string packageName, int flags)
        {
            if (!queries.Contains(packageName) || !device.Packages.ContainsKey(packageName))
                throw new NameNotFoundException();
        }

        public class NameNotFoundException : Exception
        {
        }
    }
}

namespace Android.Content.Res
{
    /// <summary>
    /// The app's resources: ids from its Resource class, files from its Resources folder beside its assembly.
    /// </summary>
    public class Resources
    {
        readonly Type table;

        internal Resources(Assembly app)
        {
            table = app.GetTypes().First(t => t.Name == "Resource");
            Folder = Path.GetDirectoryName(app.Location);
        }

        internal string Folder { get; }

        public string GetString(int id)
        {
            string name = GetResourceEntryName(id, "String");
            return XDocument.Load(Path.Combine(Folder, "Resources", "values", "strings.xml")).Root.Elements("string").First(s => (string)s.Attribute("name") == name).Value;
        }

        internal string GetLayout(int id)
        {
            return Path.Combine(Folder, "Resources", "layout", GetResourceEntryName(id, "Layout") + ".xml");
        }

        internal int GetIdentifier(string name, string type)
        {
            return (int)table.GetNestedType(type).GetField(name).GetValue(null);
        }

        string GetResourceEntryName(int id, string type)
        {
            return table.GetNestedType(type).GetFields().First(f => (int)f.GetValue(null) == id).Name;
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly System.Uri uri;

        Uri(string uriString)
        {
            // Throws on a relative or malformed string, unlike Android's Uri.Parse, which accepts
            // it.
            uri = new System.Uri(uriString);
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public string Scheme => uri.Scheme;

        public string Host => uri.Host;

        public override string ToString()
        {
            return uri.OriginalString;
        }
    }
}
