using Android.App;
using Google.Android.Material.Button;
using Google.Android.Material.CheckBox;
using System.Linq;
using Xunit;

namespace Routines.Droid.Tests
{
    // Each test launches the app on the stand-in device as Android's launcher does, then taps as the user does.
    public class MainActyivityTests
    {
        const string portal = "com.example.portal";
        const string store = "com.android.vending";
        const string storePage = "market://details?id=com.example.portal";

        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts with no packages and no
        /// started intents.
        /// </summary>
        readonly Device device = new Device();

        Activity Launch()
        {
            return device.Launch(typeof(MainActyivity).Assembly);
        }

        static MaterialButton Button(Activity app)
        {
            return app.FindViewById<MaterialButton>(Resource.Id.button);
        }

        // Checks the check box, taps the button and gives the link that was started.
        string CheckAndTap(Activity app)
        {
            app.FindViewById<MaterialCheckBox>(Resource.Id.checkbox).Tap();
            Button(app).Tap();
            // Single throws if the tap started no intent or more than one, so each caller checks
            // that exactly one start happened.
            return device.Started.Single().Data.ToString();
        }

        [Fact]
        public void LaunchShowsCheckBoxAndOpenButtonWhenPortalInstalled()
        {
            // Installed with no links: the package is found at launch, which sets the text, though
            // nothing it answers is ever started here.
            device.Install(portal);
            Activity app = Launch();
            Assert.NotNull(app.FindViewById<MaterialCheckBox>(Resource.Id.checkbox));
            Assert.Equal("Open the portal", Button(app).Text);
        }

        [Fact]
        public void CheckBoxGatesButton()
        {
            Activity app = Launch();
            MaterialCheckBox checkbox = app.FindViewById<MaterialCheckBox>(Resource.Id.checkbox);
            // The button starts disabled and then follows the check box both ways: checked enables
            // it, unchecked disables it again.
            Assert.False(Button(app).Enabled);
            checkbox.Tap();
            Assert.True(Button(app).Enabled);
            checkbox.Tap();
            Assert.False(Button(app).Enabled);
        }

        [Fact]
        public void ButtonOpensPortalByDeepLink()
        {
            device.Install(store, "market://details");
            device.Install(portal, "dashboard://deeplinkactivitymain", "dashboard://login");
            // The portal answers the deep link's scheme and host, so the app starts the deep link
            // itself rather than the store page.
            Assert.Equal("dashboard://deeplinkactivitymain", CheckAndTap(Launch()));
        }

        [Fact]
        public void ButtonOpensStorePageWithoutPortal()
        {
            device.Install(store, "market://details");
            Activity app = Launch();
            Assert.Equal("Install the portal", Button(app).Text);
            Assert.Equal(storePage, CheckAndTap(app));
        }

        [Theory]
        [InlineData(new[] { "dashboard://login" }, "dashboard://login")]
        [InlineData(new string[0], storePage)]
        public void PortalFallsBackWhenNothingAnswersItsLink(string[] portalLinks, string started)
        {
            device.Install(store, "market://details");
            // With only the login link, the app falls back to that link; with no links at all, it
            // falls back to the store page, which the store answers.
            device.Install(portal, portalLinks);
            Assert.Equal(started, CheckAndTap(Launch()));
        }

        // With no store app, as on many emulators, the store page opens on the web instead of crashing the app.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void StorePageOpensOnTheWebWithoutStoreApp(bool portalInstalled)
        {
            device.Install("com.android.chrome", "https://play.google.com");
            if (portalInstalled) device.Install(portal);
            Assert.Equal("https://play.google.com/store/apps/details?id=com.example.portal", CheckAndTap(Launch()));
        }

        [Fact]
        public void DisabledButtonTakesNoTap()
        {
            device.Install(store, "market://details");
            // The check box is never tapped, so the button stays disabled and View.Tap drops the
            // tap before Click is raised.
            Button(Launch()).Tap();
            Assert.Empty(device.Started);
        }
    }
}
