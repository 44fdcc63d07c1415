/*
 * Configures the native Android WebView behind a MyWebView and loads its Uri once, when the
 * renderer first gets an element. JavaScript, automatic image loading and built-in zoom controls
 * are turned on. Pages from file URLs may not read other files or origins, caching uses the
 * default policy, and scroll bars overlay the content.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using TORDALOR.Controls;
using TORDALOR.Droid.Renderers;
using WebView = Xamarin.Forms.WebView;

namespace TORDALOR.Droid.Renderers
{
    public class MyWebViewRenderer : WebViewRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);

            // Skipped on element swaps and on detach, so the settings and the initial load run
            // only on a first attach.
            if (e.OldElement != null || Element == null)
                return;

            MyWebView webView = Element as MyWebView;

            Control.Settings.JavaScriptEnabled = true;
            Control.Settings.LoadsImagesAutomatically = true;
            Control.Settings.AllowFileAccessFromFileURLs = false;
            Control.Settings.BuiltInZoomControls = true;
            Control.Settings.AllowUniversalAccessFromFileURLs = false;
            Control.Settings.CacheMode = CacheModes.Default;
            Control.ScrollBarStyle = ScrollbarStyles.InsideOverlay;
            Control.LoadUrl(webView.Uri);
        }
    }
}
