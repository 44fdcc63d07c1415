// Stands in for the Android system around the app: starts the head's launcher activity (as Android does),
// and reads what the Android stand-in and the library stand-ins keep for the phone (main-thread queue,
// renderers' native views, dialogs, the loading indicator, intents, the camera).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using TORDALOR.Constants;
using AlertLayout = TORDALOR.Controls.AlertLayout;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;
using Application = Xamarin.Forms.Application;
using View = Xamarin.Forms.View;
using ZXing.Net.Mobile.Forms;

namespace PhoneStandIn
{
	static partial class Host
	{
		public static object Launch(string api, string dataDir, Phone phone)
		{
			// The app keeps its files (database, remembered credentials) in the personal folder: $HOME here.
			Environment.SetEnvironmentVariable("HOME", dataDir);
			ApplicationConstants.RootUri = api;
			// The version list is /version.txt on the same service (stubs/Api).
			ApplicationConstants.VersionUri = api + "/version.txt";
			// The thread that creates the activity becomes the app's main thread (Looper.Prepare).
			var activity = (Activity)Activator.CreateInstance(LauncherActivity());
			activity.PerformCreate(null);
			// The banner of an AlertLayout is the view it adds on ShowAlert (while IsDialogBoxActive).
			Application.Current.DescendantAdded += (s, e) =>
			{
				// The phone's camera has a torch: the scanner view learns it when its camera is attached.
				if (e.Element is ZXingScannerView camera) camera.HasTorch = true;
				if (e.Element.Parent is AlertLayout al && al.IsDialogBoxActive && e.Element != al.Content)
				{
					Banners.Add(e.Element);
					phone.BannersSeen.Add(Walker.Texts(e.Element));
				}
			};
			return activity;
		}

		/// <summary>The activity marked MainLauncher: the one Xamarin's build writes into the manifest with
		/// the MAIN/LAUNCHER intent-filter, which Android starts.</summary>
		static Type LauncherActivity()
		{
			return typeof(TORDALOR.Droid.Resource).Assembly.GetTypes()
				.First(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
		}

		internal static readonly HashSet<Element> Banners = new HashSet<Element>();

		/// <summary>The open confirms (an earlier phone in the same process answered its own when it was switched off).</summary>
		internal static IReadOnlyList<OpenDialog> Confirms => UserDialogs.Instance.OpenDialogs;

		public static bool DialogOpen => Confirms.Count > 0 || Platform.Alerts.Count > 0;

		/// <summary>Runs the main thread until the app is idle, or waits for the user to answer a dialog; false
		/// when it is still busy after a while.</summary>
		public static bool RunUntilIdle()
		{
			var end = DateTime.UtcNow.AddSeconds(20);
			while (!Looper.RunUntilIdle(TimeSpan.FromMilliseconds(300)))
				if (DialogOpen || DateTime.UtcNow > end) return DialogOpen;
			return true;
		}

		public static void RunFor(TimeSpan time) => Looper.RunFor(time);

		public static void Back(object activity) => ((Activity)activity).OnBackPressed();

		public static bool Finished(object activity) => ((Activity)activity).IsFinishing;

		/// <summary>Switching the phone off closes its dialogs, so that no operation of this app stays open
		/// on the main-thread queue (the next phone in the same process shares it).</summary>
		public static void Stop(object activity)
		{
			foreach (var d in Confirms) d.Answer(false);
			foreach (var a in Platform.Alerts.ToList()) Platform.Answer(a, false);
			Looper.RunUntilIdle(TimeSpan.FromSeconds(5));
		}

		public static int IntentCount => Context.StartedIntents.Count;

		public static string LastIntent => Context.StartedIntents.LastOrDefault()?.ToString();

		/// <summary>Presses a button of the dialog on top: ok, cancel, or the button's text.</summary>
		public static bool Answer(string what)
		{
			bool Is(string word, string text) => string.Equals(what, word, StringComparison.OrdinalIgnoreCase)
				|| string.Equals(what, text, StringComparison.OrdinalIgnoreCase);
			var d = Confirms.LastOrDefault();
			if (d != null)
			{
				if (Is("ok", d.OkText)) d.Answer(true);
				else if (Is("cancel", d.CancelText) && d.CancelText != null) d.Answer(false);
				else return false;
				return true;
			}
			var a = Platform.Alerts.LastOrDefault();
			if (a == null) return false;
			// An alert with one button (the cancel one, as Page.DisplayAlert(title, message, cancel) makes it).
			if (a.Accept == null && (Is("ok", a.Cancel) || Is("cancel", a.Cancel))) Platform.Answer(a, false);
			else if (Is("ok", a.Accept)) Platform.Answer(a, true);
			else if (Is("cancel", a.Cancel) && a.Cancel != null) Platform.Answer(a, false);
			else return false;
			return true;
		}

		public static bool Scan(object scanner, string code)
		{
			// The app reads the text only; the format is what a camera would report for such a code.
			var format = code.Length == 13 && code.All(char.IsDigit) ? ZXing.BarcodeFormat.EAN_13 : ZXing.BarcodeFormat.CODE_128;
			return ((ZXingScannerView)scanner).RaiseScanResult(new ZXing.Result(code, null, null, format));
		}
	}

	partial class Walker
	{
		/// <summary>Views of the library stand-ins that show more than their Forms children.</summary>
		bool Special(Element e)
		{
			switch (e)
			{
				case ZXingScannerView z:
					Add("scanner", (z.IsScanning ? "(camera, scanning: scan CODE" : "(camera, not scanning") + (z.IsTorchOn ? ", torch on)" : ")"), z, null, true);
					return true;
				case Map m:
					Add("map", m.Pins.Count + " pins", m, null, true);
					_depth++;
					foreach (var p in m.Pins.ToList()) Add("pin", p.Label + (string.IsNullOrEmpty(p.Address) ? "" : " — " + p.Address), p, p.SendTap);
					_depth--;
					return true;
				case View banner when Host.Banners.Contains(banner):
					_banners.Add(Texts(banner));
					return true;
			}
			return false;
		}

		internal static string Texts(Element e)
		{
			var texts = new List<string>();
			void Walk(Element x)
			{
				if (x is Label l && !string.IsNullOrWhiteSpace(l.Text)) texts.Add(l.Text);
				foreach (var c in ((IElementController)x).LogicalChildren) Walk(c);
			}
			Walk(e);
			return string.Join(" | ", texts);
		}

		void Extras()
		{
			foreach (var d in Host.Confirms)
				_dialogs.Add($"confirm \"{d.Title}\": {d.Message?.Replace("\n", " / ")} [ok: {d.OkText}]" + (d.CancelText != null ? $" [cancel: {d.CancelText}]" : ""));
			foreach (var a in Platform.Alerts)
				_dialogs.Add($"alert \"{a.Title}\": {a.Message?.Replace("\n", " / ")} " + (a.Accept == null ? $"[{a.Cancel}]" : $"[ok: {a.Accept}] [cancel: {a.Cancel}]"));
			Loading = UserDialogs.Instance.LoadingTitle;
		}

		/// <summary>A custom renderer's native views, as the renderer built them.</summary>
		bool Native(View view)
		{
			var renderer = Platform.GetRenderer(view);
			if (renderer == null) return false;
			WalkNative(renderer.View);
			return true;
		}

		void WalkNative(AView v)
		{
			if (v == null || v.Visibility != ViewStates.Visible) return;
			Action tap = () => { for (var x = v; x != null && !x.Tap(); x = x.Parent) { } };
			switch (v)
			{
				case NavigationView nav:
					for (int h = 0; h < nav.HeaderCount; h++) WalkNative(nav.GetHeaderView(h));
					for (int i = 0; i < nav.Menu.Size(); i++)
					{
						var item = nav.Menu.GetItem(i);
						if (item.IsVisible) Add("menu", item.Title, item, () => nav.SelectItem(item));
					}
					return;
				case GridView grid:
					for (int i = 0; i < grid.ChildCount; i++)
					{
						var n = i;
						Group("item", grid.GetChildAt(i), () => grid.PerformItemClick(n), () => WalkNative(grid.GetChildAt(n)));
					}
					return;
				case ViewPager pager:
					var count = pager.Adapter?.Count ?? 0;
					if (count > 0) Group("page", pager, () => { var p = pager.GetPageView(pager.CurrentItem); for (var x = p; x != null && !x.Tap(); x = x.Parent) { } },
						() => WalkNative(pager.GetPageView(pager.CurrentItem)));
					return;
				case TextView text:
					if (!string.IsNullOrWhiteSpace(text.Text)) Add("label", text.Text, text, tap);
					return;
				case ImageView image:
					var name = image.ImageResource != 0 ? v.Context.Resources.GetResourceEntryName(image.ImageResource) : image.Bitmap != null ? Short(image.Bitmap.Source) : null;
					if (name != null) Add("image", name, image, tap);
					return;
				case ViewGroup group:
					for (int i = 0; i < group.ChildCount; i++) WalkNative(group.GetChildAt(i));
					return;
			}
		}
	}
}
