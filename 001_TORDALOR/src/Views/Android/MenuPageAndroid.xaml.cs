/*
 * Android side menu for the root page. Selecting an item closes the drawer and then asks the root
 * page to show that item's page.
 */
using System;
using TORDALOR.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TORDALOR.Views.Android
{
	public partial class MenuPageAndroid : ContentPage
    {
        private readonly RootPageAndroid _root;

        public MenuPageAndroid(RootPageAndroid root)
	    {
			_root = root;
			InitializeComponent ();

		    NavView.NavigationItemSelected += (sender, e) =>
		    {
                _root.IsPresented = false;

                // The 300 ms delay lets the drawer finish closing before Detail is swapped.
                // Returning false makes the timer fire only once.
                Device.StartTimer(TimeSpan.FromMilliseconds(300), () =>
		        {
		            Device.BeginInvokeOnMainThread(async () => await _root.NavigateAsync(e.Index));
		            return false;
		        });
		    };
	    }
    }
}
