// Stand-in for SlideOverKit's MenuContainerPage: a ContentPage that carries a SlideMenuView over
// its content. Once both the page's Content and SlideMenu are set (in either order), Content
// becomes a Grid whose children are the page's own content and then the menu on top of it, so the
// menu is part of the page's visual and logical tree (Content, Layout.Children, LogicalChildren).
// ShowMenu and HideMenu unfold and fold it (SlideMenuView.IsShown).
using Xamarin.Forms;

namespace SlideOverKit
{
    public class MenuContainerPage : ContentPage
    {
        private SlideMenuView _slideMenu;
        private Grid _frame;

        public SlideMenuView SlideMenu
        {
            get => _slideMenu;
            set
            {
                if (_frame != null && _slideMenu != null)
                {
                    _frame.Children.Remove(_slideMenu);
                }
                _slideMenu = value;
                if (_frame != null && value != null)
                {
                    _frame.Children.Add(value);
                }
                Compose();
            }
        }

        public void ShowMenu()
        {
            if (_slideMenu != null)
            {
                _slideMenu.IsShown = true;
            }
        }

        public void HideMenu()
        {
            if (_slideMenu != null)
            {
                _slideMenu.IsShown = false;
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == ContentProperty.PropertyName)
            {
                Compose();
            }
        }

        // Puts the page's own content and the menu together in one Grid, the menu last (on top).
        private void Compose()
        {
            var content = Content;
            if (_slideMenu == null || content == null || content == _frame)
            {
                return;
            }
            Content = null;
            _frame?.Children.Remove(_slideMenu);
            _frame = new Grid { Children = { content, _slideMenu } };
            Content = _frame;
        }
    }
}
