/*
 * Builds one LinearLayout holding four Android buttons, labelled from AppResources, whose clicks
 * run the matching command of the Forms view.
 */
using System;
using System.Windows.Input;
using Android.Widget;
using Xamarin.Forms.Platform.Android;
using TORDALOR.Controls;
using TORDALOR.Resx;

namespace TORDALOR.Droid.Renderers
{
    /// <summary>
    /// Shows the calculator's add buttons (wall, door, window, opening) as native buttons that run the
    /// view's commands.
    /// </summary>
    public class FloatingActionButtonViewRenderer : ViewRenderer<FloatingActionButtonView, LinearLayout>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<FloatingActionButtonView> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null || Element == null)
                return;

            var layout = new LinearLayout(Context);
            // Each button gets a function that reads the command at click time, so a command that
            // is bound or replaced after the renderer is built is still the one that runs.
            layout.AddView(CreateButton(AppResources.Wall, () => Element.WallClicked));
            layout.AddView(CreateButton(AppResources.Door, () => Element.DoorClicked));
            layout.AddView(CreateButton(AppResources.Window, () => Element.WindowClicked));
            layout.AddView(CreateButton(AppResources.Opening, () => Element.OpeningClicked));
            SetNativeControl(layout);
        }

        private Button CreateButton(string text, Func<ICommand> command)
        {
            var button = new Button(Context) { Text = text };
            // A null command makes the click do nothing.
            button.Click += (sender, e) => command()?.Execute(null);
            return button;
        }
    }
}
