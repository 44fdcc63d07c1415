/*
 * Sets a QuickMenu as this page's slide-over menu and opens it when the menu view itself is tapped
 * while hidden.
 */
using System;
using SlideOverKit;
using TORDALOR.Controls;
using Xamarin.Forms.Xaml;

namespace TORDALOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShopLocatorPage : SlideOverKit.MenuContainerPage
    {
        public ShopLocatorPage()
        {
            InitializeComponent();

            SlideMenu = new QuickMenu();
            var tapGestureRecognizer = new Xamarin.Forms.TapGestureRecognizer();
            tapGestureRecognizer.Tapped += TapGestureRecognizer_OnTapped;
            SlideMenu.GestureRecognizers.Add(tapGestureRecognizer);
        }

        private void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            var quickMenu = sender as QuickMenu;
            // Ignores senders that are not a QuickMenu and taps on an already shown menu.
            if (quickMenu != null && !quickMenu.IsShown)
            {
                ShowMenu();
            }
        }
    }
}
