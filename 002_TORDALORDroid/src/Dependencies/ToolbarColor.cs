/*
 * Android side of the shared IToolbar interface; ChangeToolbarColor receives the requested color
 * as a hex string.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Widget;
using TORDALOR.Droid.Dependencies;
using TORDALOR.Interfaces;
using Xamarin.Forms;

namespace TORDALOR.Droid.Dependencies
{
    public class ToolbarColor : IToolbar
    {
        public void ChangeToolbarColor(string hex)
        {
        }
    }
}
