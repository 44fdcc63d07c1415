using Xamarin.Forms.Xaml;

// Every XAML file of the app is compiled at build time (XamlC).
[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
