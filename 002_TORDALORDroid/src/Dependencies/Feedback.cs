/*
 * Opens the user's mail client with a prefilled feedback message. It builds an ACTION_SEND intent
 * carrying the support address and a subject listing the platform, package name and version code,
 * the server root URI, and the device maker, idiom, model, Android release and SDK level.
 */
using Android.Content;
using Android.OS;
using Xamarin.Forms;
using TORDALOR.Constants;
using TORDALOR.Interfaces;

namespace TORDALOR.Droid.Dependencies
{
    public class Feedback : IFeedback
    {
        public void SendFeedback()
        {
            var intent = new Intent(Intent.ActionSend);
            intent.PutExtra(Intent.ExtraEmail, new[] { "support@vendor.example" });
            string manufacturer = Build.Manufacturer;
            var model = Build.Model;
            var release = Build.VERSION.Release;
            var versionNumber = Build.VERSION.Sdk;
            var idiom = Device.Idiom;
            var subject = "Feedback for " + Device.RuntimePlatform + " " + Forms.Context.PackageName + " " + Forms.Context.PackageManager.GetPackageInfo(Forms.Context.PackageName, 0).VersionCode + ", connected to " + ApplicationConstants.RootUri + ", sent from " + manufacturer + " " + idiom + " " + model + " " + release + " (" + versionNumber + ")";
            intent.PutExtra(Intent.ExtraSubject, subject);
            // The message/rfc822 type asks Android for apps that handle e-mail messages.
            intent.SetType("message/rfc822");
            Forms.Context.StartActivity(intent);
        }
    }
}
