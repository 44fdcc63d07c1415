// Stands in for Mono.Android's Android.App, Android.Content (+ .PM, .Res): the activity, the application and
// its package (the app's AndroidManifest.xml and Resources/, which the head embeds in its assembly as an APK
// holds them), intents (StartActivity keeps each one for the phone to show) and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using AView = Android.Views.View;

namespace Android.Content
{
	public class Context : Java.Lang.Object
	{
		/// <summary>Every intent the app started, oldest first.</summary>
		public static readonly List<Intent> StartedIntents = new List<Intent>();

		public virtual string PackageName => (string)global::Android.App.Application.Manifest.Root.Attribute("package");
		public PackageManager PackageManager { get; } = new PackageManager();
		public virtual Context ApplicationContext => global::Android.App.Application.Context;
		public Resources Resources => global::Android.App.Application.AppResources;
		public AssetManager Assets { get; } = new AssetManager();

		/// <summary>No other app runs here: the intent is kept as started.</summary>
		public virtual void StartActivity(Intent intent)
		{
			StartedIntents.Add(intent);
		}
	}

	[Flags]
	public enum ActivityFlags { ClearTop = 0x4000000, NewTask = 0x10000000 }

	public class Intent : Java.Lang.Object
	{
		public const string ActionMain = "android.intent.action.MAIN";
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string CategoryHome = "android.intent.category.HOME";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";

		public Intent(string action)
		{
			Action = action;
		}

		public Intent(string action, global::Android.Net.Uri uri) : this(action)
		{
			Data = uri;
		}

		public string Action { get; private set; }
		public global::Android.Net.Uri Data { get; private set; }
		public string Type { get; private set; }
		public ActivityFlags Flags { get; private set; }
		public IList<string> Categories { get; } = new List<string>();
		public IDictionary<string, object> Extras { get; } = new Dictionary<string, object>();

		public Intent SetAction(string action)
		{
			Action = action;
			return this;
		}

		public Intent AddCategory(string category)
		{
			Categories.Add(category);
			return this;
		}

		public Intent SetType(string type)
		{
			Type = type;
			Data = null;
			return this;
		}

		public Intent SetDataAndType(global::Android.Net.Uri data, string type)
		{
			Data = data;
			Type = type;
			return this;
		}

		public Intent SetFlags(ActivityFlags flags)
		{
			Flags = flags;
			return this;
		}

		public Intent PutExtra(string name, string value)
		{
			Extras[name] = value;
			return this;
		}

		public Intent PutExtra(string name, string[] value)
		{
			Extras[name] = value;
			return this;
		}

		public override string ToString()
		{
			var parts = new List<string> { "act=" + Action };
			if (Categories.Count > 0) parts.Add("cat=[" + string.Join(",", Categories) + "]");
			if (Data != null) parts.Add("dat=" + Data);
			if (Type != null) parts.Add("typ=" + Type);
			if (Flags != 0) parts.Add("flg=0x" + ((int)Flags).ToString("x"));
			foreach (var e in Extras)
				parts.Add(e.Key + "=" + (e.Value is string[] a ? "[" + string.Join(",", a) + "]" : e.Value));
			return "Intent { " + string.Join(" ", parts) + " }";
		}
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation { Portrait = 1 }

	[Flags]
	public enum ConfigChanges { KeyboardHidden = 0x20, Orientation = 0x80 }

	public enum Permission { Granted = 0 }

	[Flags]
	public enum PackageInfoFlags { }

	public class PackageInfo : Java.Lang.Object
	{
		public int VersionCode { get; set; }
	}

	/// <summary>Knows one package, the app's (the only one installed here), from its manifest.</summary>
	public class PackageManager : Java.Lang.Object
	{
		public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			XNamespace android = global::Android.App.Application.AndroidNs;
			return new PackageInfo { VersionCode = (int)global::Android.App.Application.Manifest.Root.Attribute(android + "versionCode") };
		}
	}
}

namespace Android.Content.Res
{
	public class Resources : Java.Lang.Object
	{
		public global::Android.Util.DisplayMetrics DisplayMetrics { get; } = new global::Android.Util.DisplayMetrics();

		/// <summary>The name of a resource id of the app, e.g. "image_placeholder".</summary>
		public string GetResourceEntryName(int resid)
		{
			return global::Android.App.Application.ResourceName(resid, out _);
		}
	}

	/// <summary>The app's Assets/ folder, embedded in its assembly.</summary>
	public class AssetManager : Java.Lang.Object
	{
		public Stream Open(string fileName)
		{
			return global::Android.App.Application.Open("Assets/" + fileName);
		}
	}
}

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
	}

	public class Activity : Context
	{
		AView _content;

		/// <summary>The thread that makes an activity is the app's main thread, as on Android. The app's personal
		/// folder (Environment.SpecialFolder.Personal: $HOME/Documents here) exists, as an installed app's does.</summary>
		public Activity()
		{
			Looper.Prepare();
			Application.AppAssembly = GetType().Assembly;
			Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
		}

		public bool IsFinishing { get; private set; }

		/// <summary>What Android does to start the activity: OnCreate with the saved state.</summary>
		public void PerformCreate(Bundle savedInstanceState)
		{
			OnCreate(savedInstanceState);
		}

		protected virtual void OnCreate(Bundle savedInstanceState) { }

		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

		/// <summary>The hardware back button; by default the activity finishes.</summary>
		public virtual void OnBackPressed()
		{
			Finish();
		}

		public void Finish()
		{
			IsFinishing = true;
		}

		public void SetContentView(AView view)
		{
			_content = view;
		}

		public AView FindViewById(int id)
		{
			return _content.FindViewById(id);
		}
	}

	/// <summary>The app's own context, and the package it is loaded from: the head assembly with its embedded
	/// manifest and resources, and its Resource class.</summary>
	public class Application : Context
	{
		internal const string AndroidNs = "http://schemas.android.com/apk/res/android";
		static Application _context;
		static XDocument _manifest;
		static Type _resourceClass;

		public static Context Context => _context ?? (_context = new Application());

		internal static Resources AppResources { get; } = new Resources();

		/// <summary>The head's assembly, set by its activity.</summary>
		internal static Assembly AppAssembly;

		internal static XDocument Manifest => _manifest ?? (_manifest = Xml("Properties/AndroidManifest.xml"));

		internal static Stream Open(string path)
		{
			var name = AppAssembly.GetManifestResourceNames().FirstOrDefault(n => n.Replace('\\', '/') == path);
			return name != null ? AppAssembly.GetManifestResourceStream(name) : throw new FileNotFoundException(path);
		}

		internal static XDocument Xml(string path)
		{
			using (var stream = Open(path))
				return XDocument.Load(stream);
		}

		static Type ResourceClass => _resourceClass ?? (_resourceClass = AppAssembly.GetType(
			AppAssembly.GetCustomAttribute<global::Android.Runtime.ResourceDesignerAttribute>().FullName, true));

		/// <summary>The id of "@+id/name", "@layout/name" or "@menu/name" in the app's Resource class.</summary>
		internal static int ResourceId(string reference)
		{
			var parts = reference.TrimStart('@', '+').Split('/');
			var kind = char.ToUpperInvariant(parts[0][0]) + parts[0].Substring(1);
			return (int)ResourceClass.GetNestedType(kind).GetField(parts[1]).GetValue(null);
		}

		/// <summary>The name of a resource id, and its kind (Layout, Menu, Drawable, Id...).</summary>
		internal static string ResourceName(int id, out string kind)
		{
			foreach (var type in ResourceClass.GetNestedTypes())
				foreach (var field in type.GetFields())
					if ((int)field.GetValue(null) == id)
					{
						kind = type.Name;
						return field.Name;
					}
			throw new InvalidOperationException("no resource with id " + id);
		}

		/// <summary>The XML of a layout or menu resource, from Resources/layout or Resources/menu.</summary>
		internal static XDocument ResourceXml(int id)
		{
			var name = ResourceName(id, out var kind);
			return Xml("Resources/" + kind.ToLowerInvariant() + "/" + name + ".xml");
		}
	}
}
