using System;
using Android.Content;
using Android.Net;
using Xamarin.Forms;
using TORDALOR.Droid.Dependencies;
using TORDALOR.Interfaces;

namespace TORDALOR.Droid.Dependencies
{
    public class Review : IReview
    {
        public void ReviewApp(string packageName = null)
        {
            // A null or empty argument means the listing for the running app's own package.
            var androidPackageName = string.IsNullOrEmpty(packageName) ? Forms.Context.ApplicationContext.PackageName : packageName;

            try
            {
                Forms.Context.StartActivity(new Intent(Intent.ActionView, global::Android.Net.Uri.Parse("market://details?id=" + androidPackageName)));
            }
            catch (Exception)
            {
                //Only way we can reasonably determine Google Play is installed from code.
                Forms.Context.StartActivity(new Intent(Intent.ActionView, global::Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=" + androidPackageName)));
            }
        }
    }
}
