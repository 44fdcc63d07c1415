// Stands in for Xamarin.Forms.Platform.Android's platform and activity: LoadApplication shows the app's MainPage
// (and follows it when it changes), sends Appearing/Disappearing to the pages shown,
// enables its pages (so that their alerts are sent), creates a renderer for each element whose type has an
// exported renderer (and disposes it when the element leaves), passes the back button to the pages, and keeps
// the open Page.DisplayAlert dialogs.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	public sealed class Platform : INavigation
	{
		static readonly Dictionary<VisualElement, IVisualElementRenderer> Renderers = new Dictionary<VisualElement, IVisualElementRenderer>();

		/// <summary>Open Page.DisplayAlert dialogs, oldest first; Answer closes one.</summary>
		public static readonly List<AlertArguments> Alerts = new List<AlertArguments>();

		readonly Application _application;
		List<Page> _shown = new List<Page>();
		Page _root;
		bool _scheduled;

		internal Platform(Application application)
		{
			// A new app starts with no renderers and no dialogs of an app loaded before it.
			Renderers.Clear();
			Alerts.Clear();
			_application = application;
			application.NavigationProxy.Inner = this;
			application.PropertyChanged += (s, e) =>
			{
				if (e.PropertyName == nameof(Application.MainPage))
					SetPage();
			};
			application.DescendantAdded += (s, e) =>
			{
				Attach(e.Element);
				Schedule();
			};
			application.DescendantRemoved += (s, e) =>
			{
				Detach(e.Element);
				Schedule();
			};
			SetPage();
		}

		public static IVisualElementRenderer GetRenderer(VisualElement element)
		{
			return Renderers.TryGetValue(element, out var renderer) ? renderer : null;
		}

		public static void Answer(AlertArguments alert, bool accept)
		{
			Alerts.Remove(alert);
			alert.SetResult(accept);
		}

		/// <summary>As Android: a new MainPage replaces the whole stack.</summary>
		void SetPage()
		{
			if (_root != null)
				Detach(_root);
			_root = _application.MainPage;
			if (_root != null)
				Attach(_root);
			Schedule();
		}

		internal bool SendBackButtonPressed()
		{
			return _root != null && _root.SendBackButtonPressed();
		}

		static void Walk(Element element, Action<Element> action)
		{
			action(element);
			foreach (var child in element.LogicalChildren.ToList())
				Walk(child, action);
			if (element is IListViewController list && list.HeaderElement != null)
				Walk(list.HeaderElement, action);
		}

		static void Attach(Element element)
		{
			Walk(element, e =>
			{
				if (e is Page page)
					page.IsPlatformEnabled = true;
				if (!(e is VisualElement visual) || Renderers.ContainsKey(visual))
					return;
				var type = Registrar.Registered.GetHandlerType(visual.GetType());
				if (type == null)
					return;
				var renderer = (IVisualElementRenderer)Activator.CreateInstance(type);
				Renderers[visual] = renderer;
				renderer.SetElement(visual);
			});
		}

		static void Detach(Element element)
		{
			Walk(element, e =>
			{
				if (e is Page page)
					page.IsPlatformEnabled = false;
				if (e is VisualElement visual && Renderers.Remove(visual, out var renderer))
					renderer.Dispose();
			});
		}

		void Schedule()
		{
			if (_scheduled)
				return;
			_scheduled = true;
			Looper.Post(UpdateShown);
		}

		/// <summary>The pages on screen: MainPage, the flyout and detail of a flyout page, the current page
		/// of a navigation or tabbed page. Those that left disappear, those that came appear.</summary>
		void UpdateShown()
		{
			_scheduled = false;
			var shown = new List<Page>();
			void Add(Page page)
			{
				if (page == null)
					return;
				shown.Add(page);
				if (page is FlyoutPage flyout)
				{
					Add(flyout.Flyout);
					Add(flyout.Detail);
				}
				else if (page is IPageContainer<Page> container)
					Add(container.CurrentPage);
			}
			Add(_root);
			var gone = _shown.Except(shown).Reverse().ToList();
			var come = shown.Except(_shown).ToList();
			_shown = shown;
			foreach (var page in gone)
			{
				page.PropertyChanged -= ShownPageChanged;
				((IPageController)page).SendDisappearing();
			}
			foreach (var page in come)
			{
				page.PropertyChanged += ShownPageChanged;
				((IPageController)page).SendAppearing();
			}
		}

		void ShownPageChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "CurrentPage" || e.PropertyName == "Detail" || e.PropertyName == "Flyout")
				Schedule();
		}

		/// <summary>Page navigation is a NavigationPage's; nothing in the app pushes a modal page.</summary>
		static InvalidOperationException Global(string what) => new InvalidOperationException(what + " is not offered: pages navigate in a NavigationPage.");

		IReadOnlyList<Page> INavigation.ModalStack => throw Global("ModalStack");
		IReadOnlyList<Page> INavigation.NavigationStack => new List<Page>();
		Task INavigation.PushModalAsync(Page modal) => throw Global("PushModalAsync");
		Task INavigation.PushModalAsync(Page modal, bool animated) => throw Global("PushModalAsync");
		Task<Page> INavigation.PopModalAsync() => throw Global("PopModalAsync");
		Task<Page> INavigation.PopModalAsync(bool animated) => throw Global("PopModalAsync");
		void INavigation.InsertPageBefore(Page page, Page before) => throw Global("InsertPageBefore");
		Task<Page> INavigation.PopAsync() => throw Global("PopAsync");
		Task<Page> INavigation.PopAsync(bool animated) => throw Global("PopAsync");
		Task INavigation.PopToRootAsync() => throw Global("PopToRootAsync");
		Task INavigation.PopToRootAsync(bool animated) => throw Global("PopToRootAsync");
		Task INavigation.PushAsync(Page root) => throw Global("PushAsync");
		Task INavigation.PushAsync(Page root, bool animated) => throw Global("PushAsync");
		void INavigation.RemovePage(Page page) => throw Global("RemovePage");
	}

	/// <summary>The activity of a Xamarin.Forms app.</summary>
	public class FormsAppCompatActivity : global::Android.Support.V7.App.AppCompatActivity
	{
		Platform _platform;

		public static int TabLayoutResource { get; set; }
		public static int ToolbarResource { get; set; }

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(new global::Android.Widget.FrameLayout(this) { Id = global::Android.Resource.Id.Content });
		}

		protected void LoadApplication(Application application)
		{
			_platform = new Platform(application);
			Looper.Post(application.SendStart);
		}

		/// <summary>The back button goes to the pages first; if none takes it, the activity finishes.</summary>
		public override void OnBackPressed()
		{
			if (_platform.SendBackButtonPressed())
				return;
			base.OnBackPressed();
		}
	}
}
