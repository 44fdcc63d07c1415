/*
 * Adds a behavior that animates a PaintSelectAnimControl open or shut whenever the control raises
 * ShowAnimEvent. The target height is read from IsShowAnim at the moment the event fires. Each
 * animation starts at the control's current HeightRequest, so reversing halfway continues from
 * there. For example, with HeightRequest 200, opening from 0 runs 0 to 200 in 250 ms.
 */
using System;
using TORDALOR.Controls;
using Xamarin.Forms;

namespace TORDALOR.Behavior
{
    /// <summary>
    /// Opens the control to HeightRequest when its IsShowAnim turns true and closes it to 0 when it
    /// turns false.
    /// </summary>
    public class PaintSelectAnimControlBehavior : Behavior<PaintSelectAnimControl>
    {
        public double HeightRequest { get; set; }

        protected override void OnAttachedTo(PaintSelectAnimControl bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.ShowAnimEvent += OnShowAnimEvent;
        }

        protected override void OnDetachingFrom(PaintSelectAnimControl bindable)
        {
            bindable.ShowAnimEvent -= OnShowAnimEvent;
            base.OnDetachingFrom(bindable);
        }

        private void OnShowAnimEvent(object sender, EventArgs e)
        {
            var control = (PaintSelectAnimControl)sender;
            // The same handler serves both directions: true goes to this behavior's HeightRequest
            // and false goes to 0.
            var end = control.IsShowAnim ? HeightRequest : 0;

            new Animation(height => control.HeightRequest = height, control.HeightRequest, end)
                .Commit(control, nameof(PaintSelectAnimControlBehavior), length: 250);
        }
    }
}
