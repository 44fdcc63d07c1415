/*
 * Overlays a timed alert strip on top of the layout's main content, which fills the whole layout.
 * ShowAlert first dismisses any alert still shown, then pins the new view to the top at full width
 * and 50 units high and fades it in. While an alert is up, either a tap anywhere on the layout or
 * a one-shot two-second timer calls DismissAlert. DismissAlert fades the strip out and removes it,
 * which clears IsDialogBoxActive.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TORDALOR.Controls
{
    public class AlertLayout : RelativeLayout
    {
        private View _content;
        private View _dialogBox;
        private TapGestureRecognizer _tapGestureRecognizer;

        public View Content
        {
            get
            {
                return _content;
            }
            set
            {
                // The old view is removed first so only one content view is ever a child, and the
                // new one's bounds follow the layout's own Bounds.
                if (_content != null)
                    Children.Remove(_content);

                _content = value;

                Children.Add(_content, () => Bounds);
            }
        }

        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            if (IsDialogBoxActive)
            {
                await DismissAlert();
            }
        }

        public bool IsDialogBoxActive
        {
            get
            {
                return _dialogBox != null;
            }
        }

        public async Task<bool> ShowAlert(View alertBoxView)
        {
            // Clears any earlier alert first, so its view and gesture recognizer don't pile up
            // with the new ones.
            await DismissAlert();

            _dialogBox = alertBoxView;

            Children.Add(_dialogBox,
                         Constraint.Constant(0),
                         Constraint.Constant(0),
                         Constraint.RelativeToParent(p => p.Width),
                         Constraint.RelativeToParent(p => 50));

            UpdateChildrenLayout();

            _tapGestureRecognizer = new TapGestureRecognizer();
            _tapGestureRecognizer.Tapped += TapGestureRecognizer_Tapped;
            GestureRecognizers.Add(_tapGestureRecognizer);

            // Returning false makes the timer fire once. DismissAlert touches the view tree, so it
            // runs on the main thread, and only while this alert is still the one shown.
            Device.StartTimer(TimeSpan.FromSeconds(2), () =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (_dialogBox == alertBoxView)
                        await DismissAlert();
                    return;
                });

                return false;
            });
            // The strip fades to 0.9 opacity over 250 ms, and the caller gets the bool that FadeTo
            // returns.
            return await _dialogBox.FadeTo(0.9, 250);
        }

        public async Task DismissAlert()
        {
            if (_dialogBox != null)
            {
                try
                {
                    // The recognizer is unhooked before the fade, so a tap during the 250 ms
                    // fade-out no longer reaches this method.
                    _tapGestureRecognizer.Tapped -= TapGestureRecognizer_Tapped;
                    GestureRecognizers.Remove(_tapGestureRecognizer);
                    await Task.WhenAll(_dialogBox.FadeTo(0, 250));
                    Children.Remove(_dialogBox);
                    _dialogBox = null;
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
