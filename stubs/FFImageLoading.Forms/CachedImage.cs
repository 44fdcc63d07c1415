// Stand-in for FFImageLoading.Forms' CachedImage: an Image that the platform loads through a
// cache. Loading is the platform's work (Source as on any Image); ErrorPlaceholder is what it shows
// when Source cannot be loaded, and DownsampleToViewSize asks it to decode the picture at the size
// of the view (the app sets both once, in XAML).
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public ImageSource ErrorPlaceholder { get; set; }

        public bool DownsampleToViewSize { get; set; }
    }
}
