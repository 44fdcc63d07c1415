// Stand-in for FFImageLoading.Forms' CachedImage: an Image that the platform loads through a
// cache. Loading is the platform's work (Source as on any Image); ErrorPlaceholder is what it shows
// when Source cannot be loaded, and DownsampleToViewSize asks it to decode the picture at the size
// of the view.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public static readonly BindableProperty ErrorPlaceholderProperty = BindableProperty.Create(
            nameof(ErrorPlaceholder), typeof(ImageSource), typeof(CachedImage), null);

        public static readonly BindableProperty DownsampleToViewSizeProperty = BindableProperty.Create(
            nameof(DownsampleToViewSize), typeof(bool), typeof(CachedImage), false);

        public ImageSource ErrorPlaceholder
        {
            get => (ImageSource)GetValue(ErrorPlaceholderProperty);
            set => SetValue(ErrorPlaceholderProperty, value);
        }

        public bool DownsampleToViewSize
        {
            get => (bool)GetValue(DownsampleToViewSizeProperty);
            set => SetValue(DownsampleToViewSizeProperty, value);
        }
    }
}
