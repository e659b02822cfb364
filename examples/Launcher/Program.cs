// A stand-in for Android's launcher and its user: each argument PACKAGE=LINK[,LINK...] installs PACKAGE on the
// stand-in device answering those links; then it launches Routines.Droid and taps the button, the check box and the button.
using Android.App;
using Android.Views;
using Google.Android.Material.Button;
using Google.Android.Material.CheckBox;
using Routines.Droid;
using System;

Device device = new Device();
foreach (string arg in args)
{
    // The limit of 2 keeps any '=' inside the links, and an argument without '=' throws.
    // "PACKAGE=" installs a package that answers no link.
    string[] package = arg.Split('=', 2);
    device.Install(package[0], package[1].Split(',', StringSplitOptions.RemoveEmptyEntries));
}

Activity app = device.Launch(typeof(MainActyivity).Assembly);
MaterialButton button = app.FindViewById<MaterialButton>(Resource.Id.button);
Console.WriteLine($"button \"{button.Text}\", {Enabled()}");
Tap("button", button);
app.FindViewById<MaterialCheckBox>(Resource.Id.checkbox).Tap();
Console.WriteLine($"tap checkbox: button {Enabled()}");
Tap("button", button);

string Enabled()
{
    return button.Enabled ? "enabled" : "disabled";
}

void Tap(string name, View view)
{
    // A disabled view ignores the tap, so if the count did not grow, nothing was started.
    int started = device.Started.Count;
    view.Tap();
    Console.WriteLine($"tap {name}: started {(device.Started.Count > started ? device.Started[^1].Data.ToString() : "nothing")}");
}
