/*
 * Starts the app as the portrait launcher activity. It sets the toolbar and tab layouts and
 * initializes the dialog, barcode-scanning, cached-image and custom-view libraries. It records
 * screen density and width in DeviceManager, then initializes Forms and loads App. Permission
 * results are passed to the barcode library's handler.
 */
using System;

using Android;
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Views;
using Android.Content;

using Xamarin.Forms;

using TORDALOR.Managers;

using Console = System.Console;

namespace TORDALOR.Droid
{
    [Activity (Label = "Product App", MainLauncher = true,
		Icon = "@drawable/Logo",
		Theme  = "@style/MainTheme",
		ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
		ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
   		protected override void OnCreate (Bundle bundle)
		{
			// Both layout resources must be assigned before base.OnCreate, which uses them to
			// build the toolbar and tabs.
			TabLayoutResource = Resource.Layout.Tabbar;
			ToolbarResource = Resource.Layout.Toolbar;
			base.OnCreate (bundle);
			Acr.UserDialogs.UserDialogs.Init (() => (Activity)Xamarin.Forms.Forms.Context);

			ZXing.Net.Mobile.Forms.Android.Platform.Init ();
			FFImageLoading.Forms.Droid.CachedImageRenderer.Init();

			DeviceManager.ChangeCurrentScreenResolution((int)Resources.DisplayMetrics.DensityDpi);
			// Width in density-independent units, for example 1080 pixels at density 3.0 gives
			// 360. The int cast drops any fraction.
			DeviceManager.SetDeviceWidth((int)(Resources.DisplayMetrics.WidthPixels / Resources.DisplayMetrics.Density));

			// Forms.Init has to run before LoadApplication creates the Forms App.
			Xamarin.Forms.Forms.Init (this, bundle);
            NControl.Droid.NControlViewRenderer.Init ();

            LoadApplication(new App());
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            ZXing.Net.Mobile.Forms.Android.PermissionsHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
	}
}
