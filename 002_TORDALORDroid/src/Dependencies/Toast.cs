/*
 * Shows a short Snackbar, not an Android toast, anchored to the current activity's content view.
 * Forms.Context must be an Activity for the cast to succeed.
 */
using Xamarin.Forms;
using TORDALOR.Droid.Dependencies;
using TORDALOR.Interfaces;
using TORDALOR.Models;
using Android.App;
using Android.Widget;
using Android.Support.Design.Widget;

namespace TORDALOR.Droid.Dependencies
{
    class Toast : IToast
    {
        public void ShowToast(string message)
        {
            Snackbar snackbar = Snackbar.Make(((Activity)Forms.Context).FindViewById(global::Android.Resource.Id.Content), message, Snackbar.LengthShort);
                snackbar.Show();
        }
    }
}
