// Stands in for the small parts of Mono.Android that the head names: Java.Lang.Object, Android.Runtime,
// android.R, Android.OS (Bundle, Build), Android.Util, Android.Net.Uri, Android.Graphics and Android.Webkit.
using System;

namespace Java.Lang
{
	/// <summary>Base of every Java-side object. Here there is no Java side: the handle constructor is kept for
	/// subclasses that chain to it.</summary>
	public class Object : global::Android.Runtime.IJavaObject, IDisposable
	{
		public Object() { }

		protected Object(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) { }

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing) { }
	}
}

namespace Android
{
	public sealed class Resource
	{
		public sealed class Id
		{
			/// <summary>android.R.id.content: the root of an activity's content.</summary>
			public const int Content = 16908290;
		}
	}
}

namespace Android.Runtime
{
	public interface IJavaObject { }

	public enum JniHandleOwnership { DoNotTransfer = 0 }

	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : Attribute { }

	/// <summary>Names the app's Resource class, as the generated Resource.designer.cs does.</summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class ResourceDesignerAttribute : Attribute
	{
		public ResourceDesignerAttribute(string fullName)
		{
			FullName = fullName;
		}

		public string FullName { get; }
		public bool IsApplication { get; set; }
	}

	public static class Extensions
	{
		public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
		{
			return (TResult)instance;
		}
	}
}

namespace Android.OS
{
	public sealed class Bundle : Java.Lang.Object
	{
		readonly System.Collections.Generic.Dictionary<string, string> _strings = new System.Collections.Generic.Dictionary<string, string>();

		public void PutString(string key, string value) => _strings[key] = value;

		public string GetString(string key) => _strings.TryGetValue(key, out var value) ? value : null;
	}

	/// <summary>What the device says about itself.</summary>
	public static class Build
	{
		public const string Manufacturer = "Stand-in";
		public const string Model = "Phone";

		public static class VERSION
		{
			public const string Release = "8.1.0";
			public const string Sdk = "27";
		}
	}
}

namespace Android.Util
{
	public interface IAttributeSet
	{
		string GetAttributeValue(string namespaceUri, string name);
	}

	/// <summary>The screen: 1080 x 1920 pixels at 3 pixels per dp (480 dpi).</summary>
	public sealed class DisplayMetrics : Java.Lang.Object
	{
		public int DensityDpi => 480;
		public float Density => 3f;
		public int WidthPixels => 1080;
		public int HeightPixels => 1920;
	}
}

namespace Android.Net
{
	public sealed class Uri : Java.Lang.Object
	{
		readonly string _uri;

		Uri(string uri)
		{
			_uri = uri;
		}

		public static Uri Parse(string uriString)
		{
			return new Uri(uriString);
		}

		public override string ToString()
		{
			return _uri;
		}
	}
}

namespace Android.Graphics
{
	public struct Color
	{
		public byte A, R, G, B;

		public Color(int r, int g, int b) : this(r, g, b, 255) { }

		public Color(int r, int g, int b, int a)
		{
			R = (byte)r;
			G = (byte)g;
			B = (byte)b;
			A = (byte)a;
		}

		public static Color White => new Color(255, 255, 255);
	}

	public class PorterDuff : Java.Lang.Object
	{
		public sealed class Mode : Java.Lang.Object
		{
			public static readonly Mode SrcAtop = new Mode();
		}
	}

	/// <summary>A decoded image; here it keeps where it came from.</summary>
	public sealed class Bitmap : Java.Lang.Object
	{
		public Bitmap(string source)
		{
			Source = source;
		}

		public string Source { get; }
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		public Color? ColorFilter { get; private set; }

		public void SetColorFilter(Color color, PorterDuff.Mode mode)
		{
			ColorFilter = color;
		}
	}
}

namespace Android.Webkit
{
	public enum CacheModes { Default = -1 }

	public sealed class WebSettings : Java.Lang.Object
	{
		public bool JavaScriptEnabled { get; set; }
		public bool LoadsImagesAutomatically { get; set; }
		public bool AllowFileAccessFromFileURLs { get; set; }
		public bool AllowUniversalAccessFromFileURLs { get; set; }
		public bool BuiltInZoomControls { get; set; }
		public CacheModes CacheMode { get; set; }
	}

	/// <summary>Shows no page: it keeps the address it was told to load.</summary>
	public class WebView : global::Android.Views.View
	{
		public WebView(global::Android.Content.Context context) : base(context) { }

		public WebSettings Settings { get; } = new WebSettings();
		public string Url { get; private set; }

		public void LoadUrl(string url)
		{
			Url = url;
		}
	}
}
