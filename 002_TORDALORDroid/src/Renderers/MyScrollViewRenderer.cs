/*
 * Hides both scroll bars on the first child view of a Forms ScrollView, and reapplies this each
 * time a property of the Forms element changes. The handler is removed from any old element and is
 * added to a new element only on a first attach.
 */
using System.ComponentModel;
using Xamarin.Forms;
using TORDALOR.Droid.Renderers;
using Xamarin.Forms.Platform.Android;

namespace TORDALOR.Droid.Renderers
{
    public class MyScrollViewRenderer : ScrollViewRenderer
    {

        protected override void OnElementChanged(VisualElementChangedEventArgs e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null)
                e.OldElement.PropertyChanged -= OnElementPropertyChanged;

            if (e.OldElement != null || Element == null)
                return;

            e.NewElement.PropertyChanged += OnElementPropertyChanged;
        }

        protected void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Element == null)
                return;

            // A scroll view with no child yet has nothing to change, so the call is skipped until
            // a later property change.
            if (ChildCount > 0)
            {
                GetChildAt(0).HorizontalScrollBarEnabled = false;
                GetChildAt(0).VerticalScrollBarEnabled = false;
            }
        }

    }
}
