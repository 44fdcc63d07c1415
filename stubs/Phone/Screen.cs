// Stands in for the phone's screen and finger: reads what the Xamarin.Forms page tree (and, through the
// Android stand-in, the native views of custom renderers) shows a person, numbers it in reading order,
// and keeps for each number what a tap, typing, a pick or a row selection acts on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneStandIn
{
	/// <summary>One numbered thing on the screen.</summary>
	public sealed class Item
	{
		public int Number { get; internal set; }
		/// <summary>label, button, entry, picker, switch, search, image, row, group, tap, toolbar, tab, menu, map, pin, scanner, busy, item (grid), page (carousel)</summary>
		public string Kind { get; internal set; }
		public string Text { get; internal set; }
		/// <summary>The Forms element, cell, toolbar item, pin, menu item or native view behind it.</summary>
		public object Target { get; internal set; }
		public int Depth { get; internal set; }
		public bool Enabled { get; internal set; } = true;
		internal Action Tap;
		internal Action<string> Type;
		internal IList<string> Choices;
		internal Action<int> Choose;
		internal Action Select;
		public bool CanTap => Tap != null || Select != null;
		public override string ToString() => $"[{Number}] {Kind} {Text}";
	}

	/// <summary>What the phone showed after a command.</summary>
	public sealed class Screen
	{
		public string Title { get; internal set; }
		public Page Page { get; internal set; }
		public IReadOnlyList<Item> Items { get; internal set; }
		public IReadOnlyList<string> Dialogs { get; internal set; }
		public string Loading { get; internal set; }
		public IReadOnlyList<string> Banners { get; internal set; }
		/// <summary>The last intent the app started (printed only when the command started it, or on "screen").</summary>
		public string Intent { get; internal set; }
		public string Text { get; internal set; }

		public Item this[int number] => number >= 1 && number <= Items.Count ? Items[number - 1] : null;

		/// <summary>The first item whose text is the given text, else the first that contains it (case ignored).</summary>
		public Item Find(string text, Func<Item, bool> where = null)
		{
			var all = Items.Where(where ?? (i => true)).ToList();
			return all.FirstOrDefault(i => string.Equals(i.Text, text, StringComparison.OrdinalIgnoreCase))
				?? all.FirstOrDefault(i => i.Text != null && i.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
		}

		public bool Shows(string text) => Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;

		public override string ToString() => Text;
	}

	/// <summary>Walks what is shown. Plain texts inside a row or a tap area go into its summary; only what can
	/// be acted on there gets a number of its own.</summary>
	sealed partial class Walker
	{
		readonly List<Item> _items = new List<Item>();
		readonly List<string> _dialogs = new List<string>();
		readonly List<string> _banners = new List<string>();
		readonly HashSet<Cell> _appeared;
		List<string> _summary;
		int _depth;
		Page _page;
		string _marks = "";
		public bool CellsAppeared;

		public Walker(HashSet<Cell> appeared) { _appeared = appeared; }

		public Screen Read(Phone phone)
		{
			var app = Application.Current;
			var root = app?.MainPage;
			if (root != null) WalkPage(root);
			Extras();
			Intent = Host.LastIntent;
			foreach (var b in phone.BannersSeen)
				if (!_banners.Contains(b)) _banners.Add(b + " (gone)");
			var sb = new StringBuilder();
			var title = _page == null ? "(no page)" : (string.IsNullOrEmpty(_page.Title) ? "" : _page.Title + " ") + $"({_page.GetType().Name})";
			sb.Append("== ").Append(title).Append(" ==").AppendLine(_marks);
			foreach (var i in _items)
			{
				sb.Append(' ', 2 * i.Depth).Append('[').Append(i.Number).Append("] ").Append(i.Kind);
				if (!string.IsNullOrEmpty(i.Text)) sb.Append(' ').Append(Cut(i.Text, 200));
				if (!i.Enabled) sb.Append(" (disabled)");
				else if (i.Tap != null && (i.Kind == "label" || i.Kind == "image") && i.Target is Element) sb.Append(" (tap)");
				sb.AppendLine();
			}
			foreach (var d in _dialogs) sb.Append("-- ").AppendLine(d);
			if (Loading != null) sb.Append("-- loading: ").AppendLine(Loading);
			foreach (var b in _banners) sb.Append("-- banner: ").AppendLine(b);
			if (Intent != null && phone.ShowIntent) sb.Append("-- intent: ").Append(Intent).AppendLine(phone.NewIntent ? " (new)" : "");
			if (phone.StillBusy) sb.AppendLine("-- (the app is still busy)");
			if (phone.Finished) sb.AppendLine("-- the activity has finished (the app is closed)");
			return new Screen
			{
				Title = _page?.Title, Page = _page, Items = _items, Dialogs = _dialogs, Loading = Loading,
				Banners = _banners, Intent = Intent, Text = sb.ToString()
			};
		}

		public string Loading, Intent;

		static string Cut(string s, int n) => s.Length <= n ? s : s.Substring(0, n) + "…";

		Item Add(string kind, string text, object target, Action tap = null, bool numbered = false)
		{
			text = text?.Replace("\r", "").Replace("\n", " / ").Trim();
			if (_summary != null && tap == null && !numbered)
			{
				if (!string.IsNullOrEmpty(text)) _summary.Add(kind == "image" ? "[" + text + "]" : text);
				return null;
			}
			var item = new Item { Number = _items.Count + 1, Kind = kind, Text = text, Target = target, Tap = tap, Depth = _depth };
			if (target is VisualElement ve && !ve.IsEnabled) { item.Enabled = false; item.Tap = null; }
			_items.Add(item);
			return item;
		}

		/// <summary>A numbered item whose text sums up the plain texts shown inside it.</summary>
		Item Group(string kind, object target, Action tap, Action inside)
		{
			var item = Add(kind, null, target, tap, true);
			var outer = _summary;
			_summary = new List<string>();
			_depth++;
			try { inside(); }
			finally
			{
				item.Text = _summary.Count > 0 ? string.Join(" | ", _summary) : "(" + (target is Cell ? "empty" : target.GetType().Name) + ")";
				_summary = outer;
				_depth--;
			}
			return item;
		}

		void WalkPage(Page page)
		{
			switch (page)
			{
				case FlyoutPage fp:
					if (fp.IsPresented) { _marks += " [side menu open]"; WalkPage(fp.Flyout); }
					else { _marks += " [menu]"; WalkPage(fp.Detail); }
					return;
				case NavigationPage np:
					if (np.Navigation.NavigationStack.Count > 1) _marks = _marks.Replace(" [menu]", "") + " [back]";
					if (np.CurrentPage != null) WalkPage(np.CurrentPage);
					return;
				case TabbedPage tp:
					foreach (var child in tp.Children)
					{
						var c = child;
						Add("tab", (c == tp.CurrentPage ? "* " : "") + c.Title, c, () => tp.CurrentPage = c, true);
					}
					if (tp.CurrentPage != null) WalkPage(tp.CurrentPage);
					return;
			}
			_page = page;
			for (Element e = page; e != null; e = e.Parent)
				if (e is Page p)
					foreach (var t in p.ToolbarItems)
					{
						var ti = t;
						if (ti.IsEnabled) Add("toolbar", ti.Text ?? Short(ti.IconImageSource), ti, () => ((IMenuItemController)ti).Activate());
					}
			if (page is ContentPage content) WalkView(content.Content);
			else foreach (var e in ((IElementController)page).LogicalChildren) WalkView(e);
		}

		void WalkView(Element e)
		{
			if (e == null) return;
			if (e is VisualElement ve && (!ve.IsVisible || ve.Opacity <= 0)) return;
			if (Special(e)) return;
			var tap = e is View v ? TapOf(v) : null;
			switch (e)
			{
				case Label l:
					if (!string.IsNullOrWhiteSpace(l.Text) || tap != null) Add("label", l.Text, l, tap);
					return;
				case Button b:
					// A tap here sends only Clicked. The Pressed and Released events that a touch
					// on a phone also raises are not sent.
					Add("button", b.Text ?? Short(b.ImageSource), b, b.SendClicked);
					return;
				case Image i:
					var src = Short(i.Source);
					if (src != null || tap != null) Add("image", src, i, tap);
					return;
				case SearchBar sb:
					Typed(Add("search", $"\"{sb.Placeholder}\": {sb.Text}", sb, tap, true), sb, SearchBar.TextProperty,
						() => ((ISearchBarController)sb).OnSearchButtonPressed());
					return;
				case Entry en:
					var shown = en.IsPassword ? new string('*', en.Text?.Length ?? 0) : en.Text;
					Typed(Add("entry", $"\"{en.Placeholder}\": {shown}", en, tap, true), en, Entry.TextProperty, null);
					return;
				case Picker p:
					var items = p.Items.ToList();
					var list = string.Join(" | ", items.Take(15)) + (items.Count > 15 ? $" | …{items.Count - 15} more" : "");
					var sel = p.SelectedIndex >= 0 && p.SelectedIndex < items.Count ? items[p.SelectedIndex] : "-";
					var pick = Add("picker", $"\"{p.Title}\" = {sel}  [{list}]", p, tap, true);
					pick.Choices = items;
					pick.Choose = n => ((IElementController)p).SetValueFromRenderer(Picker.SelectedIndexProperty, n);
					return;
				case Switch s:
					Add("switch", s.IsToggled ? "on" : "off", s,
						() => ((IElementController)s).SetValueFromRenderer(Switch.IsToggledProperty, !s.IsToggled));
					return;
				case ActivityIndicator a:
					if (a.IsRunning) Add("busy", "(spinning)", a, null, true);
					return;
				case ListView lv:
					WalkList(lv);
					return;
				case Layout layout:
					var children = ((IElementController)layout).LogicalChildren.ToList();
					if (layout is Grid)
						children = children.Select((c, n) => (c, n)).OrderBy(x => x.c is BindableObject b ? Grid.GetRow(b) : 0)
							.ThenBy(x => x.c is BindableObject b ? Grid.GetColumn(b) : 0).ThenBy(x => x.n).Select(x => x.c).ToList();
					if (tap != null) Group("tap", layout, tap, () => children.ForEach(WalkView));
					else children.ForEach(WalkView);
					return;
				case View view:
					if (!Native(view) && tap != null) Group("tap", view, tap, () => { });
					return;
			}
		}

		void Typed(Item item, Element e, BindableProperty text, Action after)
		{
			item.Type = s => { ((IElementController)e).SetValueFromRenderer(text, s); after?.Invoke(); };
		}

		static readonly System.Reflection.FieldInfo Tapped = typeof(TapGestureRecognizer).GetField("Tapped",
			System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

		/// <summary>A tap on the view's recognizers that would do something (a command or a Tapped handler).</summary>
		static Action TapOf(View v)
		{
			var taps = v.GestureRecognizers.OfType<TapGestureRecognizer>().Where(t => t.Command != null || Tapped?.GetValue(t) != null).ToList();
			if (taps.Count == 0) return null;
			return () => taps.ForEach(t => t.SendTapped(v));
		}

		void WalkList(ListView lv)
		{
			if (lv.HeaderElement is Element header) WalkView(header);
			var cells = ((ITemplatedItemsView<Cell>)lv).TemplatedItems;
			if (lv.IsGroupingEnabled)
				for (int g = 0; g < cells.Count; g++)
				{
					var group = cells.GetGroup(g);
					if (group.HeaderContent is TextCell hc) Add("group", hc.Text, hc, null, true);
					for (int r = 0; r < group.Count; r++) Row(lv, group[r], g, r);
				}
			else
				for (int r = 0; r < cells.Count; r++) Row(lv, cells[r], -1, r);
		}

		void Row(ListView lv, Cell cell, int g, int r)
		{
			// Every row the walk reaches hears Appearing once, the first time it is read, however
			// long the list is. On a phone, only the rows scrolled onto the screen are built and
			// appear.
			if (_appeared.Add(cell)) { ((ICellController)cell).SendAppearing(); CellsAppeared = true; }
			// The app's rows are all ViewCells.
			var row = Group("row", cell, null, () => WalkView(((ViewCell)cell).View));
			if (lv.IsEnabled && cell.IsEnabled)
				row.Select = () => { if (g < 0) lv.NotifyRowTapped(r, cell); else lv.NotifyRowTapped(g, r, cell); };
			else row.Enabled = false;
		}

		/// <summary>An address without its scheme and host (or a file name), as a short image name.</summary>
		internal static string Short(string uri)
		{
			if (uri == null) return null;
			var q = uri.IndexOf('?');
			var slash = uri.LastIndexOf('/', q < 0 ? uri.Length - 1 : q);
			return Cut(uri.Substring(slash + 1), 60);
		}

		internal static string Short(ImageSource s)
		{
			switch (s)
			{
				case FileImageSource f: return f.File;
				case UriImageSource u: return Short(u.Uri?.ToString());
				case null: return null;
				default: return "(" + s.GetType().Name.Replace("ImageSource", "").ToLowerInvariant() + " image)";
			}
		}
	}
}
