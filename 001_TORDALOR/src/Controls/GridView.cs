/*
 * Two bindable properties through which XAML hands the grid its articles and a tap command; the
 * class itself lays out nothing.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using TORDALOR.Models;
using Xamarin.Forms;

namespace TORDALOR.Controls
{
    /// <summary>
    /// A grid of articles drawn by the platform renderer, which runs ItemSelected with the tapped
    /// article.
    /// </summary>
    public class GridView : View
    {
        /// <summary>
        /// There is no propertyChanged callback, so only replacing the whole collection raises a
        /// property change here; adding items to the same collection does not.
        /// </summary>
        public static readonly BindableProperty ItemsProperty =
            BindableProperty.Create(nameof(Items), typeof(ObservableCollection<Article>), typeof(GridView));

        public static readonly BindableProperty ItemSelectedProperty =
            BindableProperty.Create(nameof(ItemSelected), typeof(ICommand), typeof(GridView));

        public ObservableCollection<Article> Items
        {
            get { return (ObservableCollection<Article>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        public ICommand ItemSelected
        {
            get { return (ICommand)GetValue(ItemSelectedProperty); }
            set { SetValue(ItemSelectedProperty, value); }
        }
    }
}
