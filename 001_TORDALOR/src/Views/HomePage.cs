/*
 * Shows a list of HomeCell rows and advances Carousel on a repeating device timer. Setting
 * AutoScrollTime starts that timer unless one is running, and the timer stops itself once the
 * interval is zero, so OnAppearing and OnDisappearing control scrolling just by setting the
 * interval.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TORDALOR.Cells;
using TORDALOR.Controls;
using TORDALOR.Resx;
using TORDALOR.Behavior;
using Xamarin.Forms.Internals;
using Prism.Mvvm;

namespace TORDALOR.Views
{
	public partial class HomePage : Xamarin.Forms.ContentPage
	{
		TimeSpan _autoScrollTime = TimeSpan.Zero;
		/// <summary>
		/// True while a timer callback is still scheduled, so a second timer is not started.
		/// </summary>
		bool _carouselEnabled;

		public TimeSpan AutoScrollTime {
			get { return _autoScrollTime;}
			set {
				_autoScrollTime = value;
				StartTimer();
			}
		}

		void StartTimer()
		{
			if (_autoScrollTime != TimeSpan.Zero && _carouselEnabled == false) {
				_carouselEnabled = true;
				Device.StartTimer (_autoScrollTime, () => {
					// A manual swipe uses up one tick: the flag is cleared and no automatic swipe
					// happens.
					if (!Carousel.ManualSwipe) {
						if (_autoScrollTime != TimeSpan.Zero)
							Device.BeginInvokeOnMainThread (Carousel.Swipe);
					}
					else {
						Carousel.ManualSwipe = false;
					}

					// Returning false ends the timer, so setting zero stops it at the next tick
					// rather than at once.
					if (_autoScrollTime != TimeSpan.Zero)
					{
						_carouselEnabled = true;
						return true;
					}
					else
					{
						_carouselEnabled= false;
						return false;
					}
				});
			}
		}

		public HomePage ()
		{
			InitializeComponent ();

			ListView.ItemTemplate = 
				new DataTemplate (() => {
					
					return new ViewCell () {
						View = new HomeCell ()
					};
				});

		}

		//this is to stop and restart the carousel animation on screen exit and enter
		protected override void OnAppearing ()
		{
			base.OnAppearing ();
			// With the interval zero, as after OnDisappearing, this sets 4 seconds.
			AutoScrollTime = AutoScrollTime != TimeSpan.Zero ? TimeSpan.Zero : TimeSpan.FromSeconds (4);
		}

		protected override void OnDisappearing ()
		{
			base.OnDisappearing ();
			AutoScrollTime = TimeSpan.Zero;
		}
	}
}
