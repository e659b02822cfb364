/*
 * Shows one button that either opens a portal app or sends the user to its store page, plus a
 * checkbox that enables or disables that button. OnCreate labels the button by whether the package
 * is installed, then wires both handlers. Each click checks installation again, so a change while
 * the screen is open alters what the click does but not the label. Launch attempts fall through in
 * order, each catch moving to the next target.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat.App;
using Google.Android.Material.Button;
using Google.Android.Material.CheckBox;
using System;

namespace Routines.Droid
{
    [Activity(MainLauncher = true)]
    public class MainActyivity : AppCompatActivity
    {
        const string packageName = "com.example.portal";

        MaterialButton btn;

        /// <summary>
        /// Computed property, so every read queries the package manager again instead of caching.
        /// </summary>
        bool AppInstalled => AppIsInstalled();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_main);
            btn = FindViewById<MaterialButton>(Resource.Id.button);
            // The label is set only here and isn't refreshed by later clicks.
            if (AppInstalled) btn.SetText(Resource.String.open_portal);
            else btn.SetText(Resource.String.install_portal);
            btn.Click += Btn_Click;
            FindViewById<MaterialCheckBox>(Resource.Id.checkbox).CheckedChange += Checkbox_CheckedChange;
        }

        /// <summary>
        /// The installed case tries the main deep link, then the login deep link, then the store
        /// app, then the web store page; each ActivityNotFoundException means no activity handles
        /// that URI.
        /// </summary>
        void Btn_Click(object sender, EventArgs e)
        {
            if (AppInstalled)
            {
                Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("dashboard://deeplinkactivitymain"));
                if (intent != null)
                {
                    try
                    {
                        StartActivity(intent);
                    }
                    catch (ActivityNotFoundException)
                    {
                        intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("dashboard://login"));
                        if (intent != null)
                        {
                            try
                            {
                                StartActivity(intent);
                            }
                            catch (ActivityNotFoundException)
                            {
                                try
                                {
                                    // The same store-app-then-web fallback as the not-installed
                                    // branch.
                                    StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + packageName)));
                                }
                                catch (ActivityNotFoundException)
                                {
                                    StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=" + packageName)));
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                try
                {
                    StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + packageName)));
                }
                catch (ActivityNotFoundException)
                {
                    StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=" + packageName)));
                }
            }
        }

        void Checkbox_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Enabled state follows the checkbox on every change.
            btn.Enabled = (sender as MaterialCheckBox).Checked;
        }

        bool AppIsInstalled()
        {
            try
            {
                // Flags 0 asks for basic info only; the thrown NameNotFoundException is the sole
                // signal that the package is absent.
                PackageManager.GetPackageInfo(packageName, 0);
                return true;
            }
            catch (global::Android.Content.PM.PackageManager.NameNotFoundException)
            {
                return false;
            }
        }
    }
}
