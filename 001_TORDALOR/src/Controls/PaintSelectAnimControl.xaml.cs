/*
 * A Grid-based control that exposes a two-way bindable boolean and raises ShowAnimEvent each time
 * that value changes, so that subscribing code can run an animation in response.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TORDALOR.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaintSelectAnimControl : Grid
    {
        public static readonly BindableProperty IsShowAnimProperty =
                    BindableProperty.Create("IsShowAnim", typeof(bool), typeof(PaintSelectAnimControl), false, BindingMode.TwoWay, null, IsShowAnimChanged);

        public event EventHandler<EventArgs> ShowAnimEvent;

        public bool IsShowAnim
        {
            get { return (bool)GetValue(IsShowAnimProperty); }
            set { SetValue(IsShowAnimProperty, value); }
        }

        /// <summary>
        /// Bindable-property change callback; it runs only for instances of this control.
        /// </summary>
        static void IsShowAnimChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = bindable as PaintSelectAnimControl;
            if (control == null)
                return;

            control.IsShowAnim = (bool)newvalue;

            // The event fires for changes in both directions, true to false as well as false to
            // true, with the control as sender.
            control.ShowAnimEvent?.Invoke(control, new EventArgs());
        }

        public PaintSelectAnimControl()
        {
            InitializeComponent();
        }
    }
}
