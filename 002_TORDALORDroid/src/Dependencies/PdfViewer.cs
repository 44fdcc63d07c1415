/*
 * Hands a PDF URI to whichever installed app handles ACTION_VIEW for application/pdf. The ClearTop
 * flag is set on the intent.
 */
using Android.Content;
using Android.Net;
using TORDALOR.Droid.Dependencies;
using TORDALOR.Interfaces;
using Xamarin.Forms;

namespace TORDALOR.Droid.Dependencies
{
    class PdfViewer : IPdfViewer
    {
        public void OpenFile(string uri)
        {
            var intent = new Intent(Intent.ActionView);
            intent.SetDataAndType(Uri.Parse(uri), "application/pdf");
            intent.SetFlags(ActivityFlags.ClearTop);
            Forms.Context.StartActivity(intent);
        }
    }
}
