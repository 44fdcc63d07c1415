// Stands in for Xamarin.Forms.Platform.Android's Forms class and the platform services it gives to
// Xamarin.Forms: RuntimePlatform "Android", the main-thread queue, real timers, OpenUri as an intent, system
// styles and the registrations ([assembly: Dependency] and [assembly: ExportRenderer]) of the app.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
	public static class Forms
	{
		static readonly object AlertSubscriber = new object();

		static bool _initialized;

		public static Context Context { get; private set; }

		public static void Init(Context activity, Bundle bundle)
		{
			Context = activity;
			Device.PlatformServices = new AndroidPlatformServices();
			Device.Info = new AndroidDeviceInfo(activity.Resources.DisplayMetrics);
			// The idiom is always Phone in this stub, unlike Xamarin.Forms on Android, which picks
			// Tablet when the smallest screen width is at least 600 dp.
			Device.SetIdiom(TargetIdiom.Phone);
			DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
			Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
			if (!_initialized)
				MessagingCenter.Subscribe<Page, AlertArguments>(AlertSubscriber, "Xamarin.SendAlert", (page, alert) => Platform.Android.Platform.Alerts.Add(alert));
			_initialized = true;
		}
	}

	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ExportRendererAttribute : HandlerAttribute
	{
		public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
	}
}

namespace Xamarin.Forms.Platform.Android
{
	sealed class AndroidPlatformServices : IPlatformServices
	{
		static readonly HttpClient Http = new HttpClient();

		public bool IsInvokeRequired => !Looper.IsMainThread;
		/// <summary>
		/// The theme is always Light in this stub, unlike Xamarin.Forms on Android, which reads
		/// dark or light from the night mode of the current configuration.
		/// </summary>
		public OSAppTheme RequestedTheme => OSAppTheme.Light;
		public string RuntimePlatform => Device.Android;

		public void BeginInvokeOnMainThread(Action action) => Looper.Post(action);

		public Ticker CreateTicker() => new AndroidTicker();

		public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

		public string GetHash(string input) => GetMD5Hash(input);

		public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
		{
			switch (size)
			{
				case NamedSize.Micro: return 10;
				case NamedSize.Small: return 14;
				case NamedSize.Medium: return 17;
				case NamedSize.Large: return 22;
				case NamedSize.Header: return 96;
				case NamedSize.Title: return 24;
				case NamedSize.Subtitle: return 16;
				case NamedSize.Caption: return 12;
				default: return 14;
			}
		}

		public Color GetNamedColor(string name) => Color.Default;

		public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
		{
			var response = await Http.GetAsync(uri, cancellationToken);
			return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync() : null;
		}

		public IIsolatedStorageFile GetUserStoreForApplication() => new PersonalFolderStore();

		/// <summary>As on Android: a VIEW intent for the address, started from the activity.</summary>
		public void OpenUriAction(Uri uri)
		{
			var intent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(uri.AbsoluteUri));
			intent.SetFlags(ActivityFlags.NewTask);
			Forms.Context.StartActivity(intent);
		}

		public void StartTimer(TimeSpan interval, Func<bool> callback) => Looper.StartTimer(interval, callback);

		/// <summary>Android offers no way for an app to quit itself.</summary>
		public void QuitApplication() { }

		/// <summary>Nothing is measured here: views have no native size.</summary>
		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);
	}

	sealed class AndroidDeviceInfo : DeviceInfo
	{
		readonly global::Android.Util.DisplayMetrics _metrics;

		public AndroidDeviceInfo(global::Android.Util.DisplayMetrics metrics)
		{
			_metrics = metrics;
		}

		public override Size PixelScreenSize => new Size(_metrics.WidthPixels, _metrics.HeightPixels);
		public override Size ScaledScreenSize => new Size(_metrics.WidthPixels / _metrics.Density, _metrics.HeightPixels / _metrics.Density);
		public override double ScalingFactor => _metrics.Density;
	}

	/// <summary>Drives Xamarin.Forms animations: a signal every 16 ms on the main thread while one runs.</summary>
	sealed class AndroidTicker : Ticker
	{
		Timer _timer;
		int _posted;

		protected override void EnableTimer()
		{
			if (_timer != null)
				return;
			Looper.Busy(1);
			_timer = new Timer(_ =>
			{
				if (Interlocked.Exchange(ref _posted, 1) == 0)
					Looper.Post(() =>
					{
						_posted = 0;
						SendSignals(-1);
					});
			}, null, 16, 16);
		}

		protected override void DisableTimer()
		{
			if (_timer == null)
				return;
			_timer.Dispose();
			_timer = null;
			Looper.Busy(-1);
		}
	}

	/// <summary>The text styles of Device.Styles, in the sizes of Android's text appearances.</summary>
	sealed class SystemResourcesProvider : ISystemResourcesProvider
	{
		public IResourceDictionary GetSystemResources()
		{
			return new ResourceDictionary
			{
				{ Device.Styles.TitleStyleKey, Text(20) },
				{ Device.Styles.SubtitleStyleKey, Text(16) },
				{ Device.Styles.BodyStyleKey, Text(14) },
				{ Device.Styles.CaptionStyleKey, Text(12) },
				{ Device.Styles.ListItemTextStyleKey, Text(16) },
				{ Device.Styles.ListItemDetailTextStyleKey, Text(14) }
			};
		}

		static Style Text(double size)
		{
			return new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = size } } };
		}
	}

	/// <summary>The application's store: a folder in the app's personal folder.</summary>
	sealed class PersonalFolderStore : IIsolatedStorageFile
	{
		static string Full(string path) => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".isolated", path);

		public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

		public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

		public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

		public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

		public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

		public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
	}
}
