using Xamarin.Forms;

namespace TORDALOR.Models
{
    /// <summary>
    /// A tile on the home page: its title, its picture and the page it opens.
    /// </summary>
    public class NavigationItem
    {
        public string Title { get; set; }
        public string FileName { get; set; }
        public string Page { get; set; }

        public ImageSource Image => ImageSource.FromFile(FileName);
    }
}
