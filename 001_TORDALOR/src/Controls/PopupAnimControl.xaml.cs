using System;
using Xamarin.Forms;

namespace TORDALOR.Controls
{
	public partial class PopupAnimControl : Grid
	{
		#region Bindable
		/// <summary>
		/// Defaults to false and binds two-way, so a value set on the control flows back to its
		/// bound source; every change runs IsShowAnimChanged.
		/// </summary>
		public static readonly BindableProperty IsShowAnimProperty =
			BindableProperty.Create(
				"IsShowAnim",
				typeof(bool),
				typeof(PopupAnimControl),
				false,
				BindingMode.TwoWay,
				propertyChanged: IsShowAnimChanged);

		private static void IsShowAnimChanged(BindableObject bindable, object oldvalue, object newvalue)
		{
			var currentControl = bindable as PopupAnimControl;
			if (currentControl == null)
				return;
			currentControl.IsShowAnim = (bool)newvalue;
			// Fires on every change of the value, in both directions, with empty arguments, so
			// handlers must read IsShowAnim to tell showing from hiding.
			currentControl.ShowAnimEvent?.Invoke(currentControl, new EventArgs());
		}
		public bool IsShowAnim
		{
			get
			{
				return (bool)GetValue(PopupAnimControl.IsShowAnimProperty);
			}
			set
			{
				SetValue(PopupAnimControl.IsShowAnimProperty, value);
			}
		}
		#endregion
		/// <summary>
		/// Raised only from IsShowAnimChanged.
		/// </summary>
		public event EventHandler<EventArgs> ShowAnimEvent;

		public PopupAnimControl()
		{
			InitializeComponent();
		}
	}
}
