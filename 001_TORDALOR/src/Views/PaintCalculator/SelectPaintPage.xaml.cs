/*
 * Builds the page's XAML content, then handles open-alert messages sent by any View by showing
 * that sender through Alert.
 */
using Prism.Mvvm;
using TORDALOR.Constants;
using TORDALOR.Resx;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TORDALOR.Views.PaintCalculator
{
	public partial class SelectPaintPage : ContentPage
	{
        public SelectPaintPage()
		{
			InitializeComponent();

            // The sending View itself becomes the alert's content.
            MessagingCenter.Subscribe<View>(this, ApplicationConstants.OpenAlertMessage, async (view) => {
                await Alert.ShowAlert(view);
            });
        }
    }
}
