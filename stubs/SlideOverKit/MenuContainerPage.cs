// Stand-in for SlideOverKit's MenuContainerPage: a ContentPage that carries a SlideMenuView over
// its content. Setting SlideMenu (the app does it once, after its Content) makes Content a Grid
// whose children are the page's own content and then the menu on top of it, so the menu is part
// of the page's visual and logical tree. ShowMenu unfolds it (SlideMenuView.IsShown).
using Xamarin.Forms;

namespace SlideOverKit
{
    public class MenuContainerPage : ContentPage
    {
        private SlideMenuView _slideMenu;

        public SlideMenuView SlideMenu
        {
            get => _slideMenu;
            set
            {
                _slideMenu = value;
                var content = Content;
                // Taken off the page first, so that the page does not unparent it once it is in the Grid.
                Content = null;
                Content = new Grid { Children = { content, value } };
            }
        }

        public void ShowMenu()
        {
            _slideMenu.IsShown = true;
        }
    }
}
