using Xamarin.Forms;
using TORDALOR.Droid.Dependencies;
using TORDALOR.Droid.Renderers;

// The DependencyService implementations of this head.
[assembly: Dependency(typeof(Credentials))]
[assembly: Dependency(typeof(Feedback))]
[assembly: Dependency(typeof(Methods))]
[assembly: Dependency(typeof(PdfViewer))]
[assembly: Dependency(typeof(Review))]
[assembly: Dependency(typeof(SQLite_Android))]
[assembly: Dependency(typeof(Toast))]
[assembly: Dependency(typeof(ToolbarColor))]

// The renderers of the shared controls.
[assembly: ExportRenderer(typeof(TORDALOR.Controls.MyScrollView), typeof(MyScrollViewRenderer))]
[assembly: ExportRenderer(typeof(TORDALOR.Controls.MySwitch), typeof(MySwitchRenderer))]
[assembly: ExportRenderer(typeof(TORDALOR.Controls.MyWebView), typeof(MyWebViewRenderer))]
[assembly: ExportRenderer(typeof(TORDALOR.Controls.NavigationView), typeof(NavigationViewRenderer))]
[assembly: ExportRenderer(typeof(TORDALOR.Controls.CarouselControl), typeof(CarouselControlRenderer))]
[assembly: ExportRenderer(typeof(TORDALOR.Controls.GridView), typeof(GridViewRenderer))]
[assembly: ExportRenderer(typeof(TORDALOR.Controls.FloatingActionButtonView), typeof(FloatingActionButtonViewRenderer))]
