/*
 * CloseApp starts the home-screen launcher, which moves the app to the background; the process
 * itself is not ended here.
 */
using Android.Content;
using Xamarin.Forms;
using TORDALOR.Droid.Dependencies;
using TORDALOR.Interfaces;

namespace TORDALOR.Droid.Dependencies
{
    public class Methods : IMethods
    {
        public void CloseApp()
        {
            var intent = new Intent(Intent.ActionMain);
            intent.SetAction(Intent.ActionMain);
            intent.AddCategory(Intent.CategoryHome);
            Forms.Context.StartActivity(intent);
        }
    }
}
