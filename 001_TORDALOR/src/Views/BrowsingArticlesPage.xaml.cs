/*
 * Xamarin.Forms page that builds its interface from the paired XAML markup when constructed.
 */
using System;
using TORDALOR.ViewModels;
using Xamarin.Forms;

namespace TORDALOR.Views
{
    public partial class BrowsingArticlesPage : ContentPage
    {
        public BrowsingArticlesPage()
        {
            // Loads the XAML-declared controls, so named elements can only be used after this
            // call.
            InitializeComponent();
        }

        void MenuItem_OnClicked(object sender, EventArgs e)
        {
        }
    }
}
