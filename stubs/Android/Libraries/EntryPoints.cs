// Stands in for the Android entry points of ZXing.Net.Mobile.Forms, FFImageLoading.Forms and NControl (none is
// served by a registry here). On Android each Init makes sure the library's renderers are in the app; the
// stand-ins of those libraries draw nothing, so there is nothing to set up.
using Android.Content.PM;

namespace ZXing.Net.Mobile.Forms.Android
{
	public static class Platform
	{
		public static void Init() { }
	}

	/// <summary>Hands the answer to a permission request back to the scanner. The camera stand-in asks for no
	/// permission, so no request waits for one.</summary>
	public static class PermissionsHandler
	{
		public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
	}
}

namespace FFImageLoading.Forms.Droid
{
	public class CachedImageRenderer
	{
		public static void Init() { }
	}
}

namespace NControl.Droid
{
	public class NControlViewRenderer
	{
		public static void Init() { }
	}
}
