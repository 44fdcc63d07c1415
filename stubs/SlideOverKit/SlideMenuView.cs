// Stand-in for SlideOverKit's SlideMenuView: a menu panel that slides over a MenuContainerPage.
// It rests folded at the edge of the page (the view itself stays on the page, so a tap on it
// reaches its gesture recognizers) and unfolds while IsShown: its Content is visible exactly while
// IsShown is true.
using Xamarin.Forms;

namespace SlideOverKit
{
    public class SlideMenuView : ContentView
    {
        private bool _isShown;

        public bool IsShown
        {
            get => _isShown;
            set
            {
                _isShown = value;
                Fold();
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == ContentProperty.PropertyName)
            {
                Fold();
            }
        }

        private void Fold()
        {
            if (Content != null)
            {
                Content.IsVisible = _isShown;
            }
        }
    }
}
