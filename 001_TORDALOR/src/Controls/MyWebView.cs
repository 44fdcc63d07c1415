using Xamarin.Forms;

namespace TORDALOR.Controls
{
    /// <summary>
    /// A WebView whose address is a bindable string. The Android renderer loads Uri itself; the
    /// other platforms show it through Source.
    /// </summary>
    public class MyWebView : WebView
    {
        public static readonly BindableProperty UriProperty =
            BindableProperty.Create(nameof(Uri), typeof(string), typeof(MyWebView), null,
                                    propertyChanged: (bindable, oldvalue, newvalue) => ((MyWebView)bindable).Source = (string)newvalue);

        public string Uri
        {
            get { return (string)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }
    }
}
