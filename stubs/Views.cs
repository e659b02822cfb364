// A stand-in for Android: the views of the app's layout and a tap on them, doing only what Routines.Droid calls.
using Android.Content.Res;
using System;

namespace Android.Views
{
    public class View
    {
        public int Id { get; internal set; }

        public bool Enabled { get; set; } = true;

        public Resources Resources { get; internal set; }

        // A tap does nothing while the view is disabled.
        public void Tap()
        {
            if (Enabled) OnTap();
        }

        protected virtual void OnTap()
        {
        }
    }
}

namespace Android.Widget
{
    public class CompoundButton : Android.Views.View
    {
        /// <summary>
        /// Setting Checked raises no CheckedChange in this stub, unlike Android, so only a tap
        /// raises it.
        /// </summary>
        public bool Checked { get; set; }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        protected override void OnTap()
        {
            Checked = !Checked;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs());
        }

        public class CheckedChangeEventArgs : EventArgs
        {
        }
    }
}

namespace Google.Android.Material.Button
{
    public class MaterialButton : global::Android.Views.View
    {
        public string Text { get; set; }

        public event EventHandler Click;

        public void SetText(int resid)
        {
            Text = Resources.GetString(resid);
        }

        protected override void OnTap()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Google.Android.Material.CheckBox
{
    public class MaterialCheckBox : global::Android.Widget.CompoundButton
    {
    }
}
