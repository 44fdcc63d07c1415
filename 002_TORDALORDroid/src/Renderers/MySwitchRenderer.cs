/*
 * Recolors the AppCompat switch behind a Forms Switch by tinting its thumb and track drawables
 * with SrcAtop color filters. When checked, it shows a white thumb over a light grey track; when
 * unchecked, a near-white thumb over a translucent grey track. The tint is set when the element is
 * attached and again on every Toggled event, which also writes the native checked state back into
 * IsToggledProperty.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using Switch = Xamarin.Forms.Switch;
using SwitchRenderer = Xamarin.Forms.Platform.Android.AppCompat.SwitchRenderer;

namespace TORDALOR.Droid.Renderers
{
    public class MySwitchRenderer : SwitchRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Switch> e)
        {
            base.OnElementChanged(e);

            // The handler moves from the old element to the new one, so a reused renderer reacts
            // only to the current switch.
            if (e.NewElement != null)
            {
                e.NewElement.Toggled += Element_Toggled;
            }

            if (e.OldElement != null)
            {
                e.OldElement.Toggled -= Element_Toggled;
            }

            // Tinting here sets the look for the state the switch starts in, before any Toggled
            // event arrives.
            if (Control.Checked)
            {
                Control.ThumbDrawable.SetColorFilter(global::Android.Graphics.Color.White, global::Android.Graphics.PorterDuff.Mode.SrcAtop);
                Control.TrackDrawable.SetColorFilter(new global::Android.Graphics.Color(229, 229, 229), global::Android.Graphics.PorterDuff.Mode.SrcAtop);
            }
            else
            {
                Control.ThumbDrawable.SetColorFilter(new global::Android.Graphics.Color(245, 245, 245), global::Android.Graphics.PorterDuff.Mode.SrcAtop);
                Control.TrackDrawable.SetColorFilter(Color.FromHex("#80595959").ToAndroid(), global::Android.Graphics.PorterDuff.Mode.SrcAtop);
            }
        }

        private void Element_Toggled(object sender, ToggledEventArgs e)
        {
            // With no native control there is nothing to sync or tint, so the handler returns.
            if (Control == null) return;
            ((IElementController)Element).SetValueFromRenderer(Switch.IsToggledProperty, Control.Checked);

            // These colors match the ones in OnElementChanged, and both places must be edited
            // together to keep the look consistent.
            if (Control.Checked)
            {
                Control.ThumbDrawable.SetColorFilter(global::Android.Graphics.Color.White, global::Android.Graphics.PorterDuff.Mode.SrcAtop);
                Control.TrackDrawable.SetColorFilter(new global::Android.Graphics.Color(229, 229, 229), global::Android.Graphics.PorterDuff.Mode.SrcAtop);
            }
            else
            {
                Control.ThumbDrawable.SetColorFilter(new global::Android.Graphics.Color(245, 245, 245), global::Android.Graphics.PorterDuff.Mode.SrcAtop);
                Control.TrackDrawable.SetColorFilter(Color.FromHex("#80595959").ToAndroid(), global::Android.Graphics.PorterDuff.Mode.SrcAtop);
            }
        }
    }
}
