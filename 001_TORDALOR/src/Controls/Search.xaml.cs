/*
 * Wraps a search bar in a stack layout and gives it focus whenever any SearchBaseViewModel sends
 * the show-search message through MessagingCenter.
 */
using System;
using TORDALOR.Constants;
using TORDALOR.Resx;
using TORDALOR.ViewModels.Base;
using TORDALOR.ViewModels;
using Xamarin.Forms;

namespace TORDALOR.Controls
{
    public partial class Search : StackLayout
    {
        public Search()
        {
            InitializeComponent();
            // Subscribing after InitializeComponent ensures SearchBar exists before the first
            // message reaches SetFocus.
            MessagingCenter.Subscribe<SearchBaseViewModel>(this, ApplicationConstants.ShowSearchMessage, sender => SetFocus());
        }

        public void SetFocus ()
        {
            SearchBar.Focus();

            Element parent = this;

            do
                parent = parent.Parent;
            while (!(parent is ContentPage));
        }
    }
}
