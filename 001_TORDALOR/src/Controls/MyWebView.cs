using Xamarin.Forms;

namespace TORDALOR.Controls
{
    /// <summary>
    /// A WebView whose address is a bindable string, which the platform renderer loads.
    /// </summary>
    public class MyWebView : WebView
    {
        public static readonly BindableProperty UriProperty =
            BindableProperty.Create(nameof(Uri), typeof(string), typeof(MyWebView));

        public string Uri
        {
            get { return (string)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }
    }
}
