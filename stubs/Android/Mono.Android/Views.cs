// Stands in for Mono.Android's Android.Views and Android.Widget: a tree of views that nothing draws, which
// the phone walks (text, images, visibility, menus), and the layout inflater that builds views from the app's
// Resources/layout/*.xml, resolving ids through the app's Resource class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	public enum ScrollbarStyles { InsideOverlay = 0 }

	public sealed class MotionEvent : Java.Lang.Object { }

	public class View : Java.Lang.Object
	{
		public View(Context context)
		{
			Context = context;
		}

		public View(Context context, IAttributeSet attrs) : this(context)
		{
			var id = attrs?.GetAttributeValue(Application.AndroidNs, "id");
			if (id != null)
				Id = Application.ResourceId(id);
			var visibility = attrs?.GetAttributeValue(Application.AndroidNs, "visibility");
			if (visibility != null)
				Visibility = (ViewStates)Enum.Parse(typeof(ViewStates), visibility, true);
		}

		protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public Context Context { get; }
		public int Id { get; set; }
		public ViewStates Visibility { get; set; }
		public ViewGroup Parent { get; internal set; }
		public bool HorizontalScrollBarEnabled { get; set; } = true;
		public bool VerticalScrollBarEnabled { get; set; } = true;
		public ScrollbarStyles ScrollBarStyle { get; set; }

		public event EventHandler Click;

		public virtual bool PerformClick()
		{
			if (Click == null)
				return false;
			Click(this, EventArgs.Empty);
			return true;
		}

		/// <summary>A finger on this view: the touch passes the views above it first (each may intercept it),
		/// then the view is clicked.</summary>
		public bool Tap()
		{
			var path = new List<ViewGroup>();
			for (var p = Parent; p != null; p = p.Parent)
				path.Insert(0, p);
			if (path.Any(g => g.OnInterceptTouchEvent(new MotionEvent())))
				return false;
			return PerformClick();
		}

		public View FindViewById(int id)
		{
			return Find(id);
		}

		internal virtual View Find(int id)
		{
			return Id == id ? this : null;
		}

		public static View Inflate(Context context, int resource, ViewGroup root)
		{
			return LayoutInflater.From(context).Inflate(resource, root);
		}
	}

	public class ViewGroup : View
	{
		readonly List<View> _children = new List<View>();

		public ViewGroup(Context context) : base(context) { }

		public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

		protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public int ChildCount => _children.Count;

		public View GetChildAt(int index)
		{
			return index >= 0 && index < _children.Count ? _children[index] : null;
		}

		public void AddView(View child)
		{
			if (child.Parent != null)
				throw new InvalidOperationException("The specified child already has a parent.");
			_children.Add(child);
			child.Parent = this;
		}

		public void RemoveView(View child)
		{
			if (!_children.Remove(child))
				return;
			child.Parent = null;
			OnViewRemoved(child);
		}

		public void RemoveAllViews()
		{
			foreach (var child in _children.ToList())
				RemoveView(child);
		}

		public virtual void OnViewRemoved(View child) { }

		public virtual bool OnInterceptTouchEvent(MotionEvent ev)
		{
			return false;
		}

		internal override View Find(int id)
		{
			return base.Find(id) ?? _children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
		}
	}

	public class LayoutInflater : Java.Lang.Object
	{
		readonly Context _context;

		LayoutInflater(Context context)
		{
			_context = context;
		}

		public static LayoutInflater From(Context context)
		{
			return new LayoutInflater(context);
		}

		public View Inflate(int resource, ViewGroup root)
		{
			return Inflate(resource, root, root != null);
		}

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			var view = Create(Application.ResourceXml(resource).Root);
			if (root == null || !attachToRoot)
				return view;
			root.AddView(view);
			return root;
		}

		/// <summary>A tag names a class: "TextView" one in Android.Widget or Android.Views,
		/// "android.support.design.widget.NavigationView" its full name. A tag with no class here becomes a
		/// plain ViewGroup (or View, without children).</summary>
		View Create(XElement element)
		{
			var tag = element.Name.LocalName;
			var assembly = typeof(View).Assembly;
			var type = tag.Contains(".")
				? assembly.GetType(string.Join(".", tag.Split('.').Select(s => char.ToUpperInvariant(s[0]) + s.Substring(1))))
				: assembly.GetType("Android.Widget." + tag) ?? assembly.GetType("Android.Views." + tag);
			if (type == null)
				type = element.HasElements ? typeof(ViewGroup) : typeof(View);
			var view = (View)Activator.CreateInstance(type, _context, new XmlAttributeSet(element));
			foreach (var child in element.Elements())
				((ViewGroup)view).AddView(Create(child));
			return view;
		}

		sealed class XmlAttributeSet : IAttributeSet
		{
			readonly XElement _element;

			public XmlAttributeSet(XElement element)
			{
				_element = element;
			}

			public string GetAttributeValue(string namespaceUri, string name)
			{
				return (string)_element.Attribute(XName.Get(name, namespaceUri ?? ""));
			}
		}
	}

	public interface IMenuItem
	{
		int ItemId { get; }
		string Title { get; }
		bool IsVisible { get; }
		bool IsCheckable { get; }
		bool IsChecked { get; }
		IMenuItem SetTitle(string title);
		IMenuItem SetVisible(bool visible);
		IMenuItem SetChecked(bool isChecked);
	}

	public interface IMenu
	{
		int Size();
		IMenuItem GetItem(int index);
		IMenuItem FindItem(int id);
	}

	/// <summary>A menu read from the app's Resources/menu/*.xml (items, also inside groups).</summary>
	sealed class Menu : IMenu
	{
		readonly List<IMenuItem> _items = new List<IMenuItem>();

		public Menu(int resource)
		{
			XNamespace android = Application.AndroidNs;
			foreach (var item in Application.ResourceXml(resource).Descendants("item"))
				_items.Add(new MenuItem
				{
					ItemId = Application.ResourceId((string)item.Attribute(android + "id")),
					Title = (string)item.Attribute(android + "title"),
					IsVisible = (bool?)item.Attribute(android + "visible") ?? true,
					IsCheckable = (bool?)item.Attribute(android + "checkable")
						?? (string)item.Parent.Attribute(android + "checkableBehavior") is string b && b != "none"
				});
		}

		public int Size() => _items.Count;

		public IMenuItem GetItem(int index) => _items[index];

		public IMenuItem FindItem(int id) => _items.FirstOrDefault(i => i.ItemId == id);

		sealed class MenuItem : IMenuItem
		{
			public int ItemId { get; set; }
			public string Title { get; set; }
			public bool IsVisible { get; set; }
			public bool IsCheckable { get; set; }
			public bool IsChecked { get; set; }

			public IMenuItem SetTitle(string title)
			{
				Title = title;
				return this;
			}

			public IMenuItem SetVisible(bool visible)
			{
				IsVisible = visible;
				return this;
			}

			public IMenuItem SetChecked(bool isChecked)
			{
				IsChecked = isChecked;
				return this;
			}
		}
	}
}

namespace Android.Widget
{
	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context) { }

		public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context) { }

		public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class TextView : View
	{
		public TextView(Context context) : base(context) { }

		public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Text = attrs?.GetAttributeValue(Application.AndroidNs, "text");
		}

		public string Text { get; set; }
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context) { }

		public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context) { }

		public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			var src = attrs?.GetAttributeValue(Application.AndroidNs, "src");
			if (src != null)
				SetImageResource(Application.ResourceId(src));
		}

		/// <summary>The drawable shown (0: none); Resources.GetResourceEntryName gives its name.</summary>
		public int ImageResource { get; private set; }
		public Bitmap Bitmap { get; private set; }
		public ScaleType ImageScaleType { get; private set; }

		public void SetImageResource(int resId)
		{
			ImageResource = resId;
			Bitmap = null;
		}

		public void SetImageBitmap(Bitmap bm)
		{
			Bitmap = bm;
			ImageResource = 0;
		}

		public void SetScaleType(ScaleType scaleType)
		{
			ImageScaleType = scaleType;
		}

		public sealed class ScaleType : Java.Lang.Object
		{
			public static readonly ScaleType FitXy = new ScaleType();
		}
	}

	public abstract class BaseAdapter : Java.Lang.Object
	{
		internal event Action Changed;

		public abstract int Count { get; }

		public abstract Java.Lang.Object GetItem(int position);

		public abstract long GetItemId(int position);

		public abstract View GetView(int position, View convertView, ViewGroup parent);

		public void NotifyDataSetChanged()
		{
			Changed?.Invoke();
		}
	}

	public class AdapterView : ViewGroup
	{
		public AdapterView(Context context) : base(context) { }

		public AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public event EventHandler<ItemClickEventArgs> ItemClick;

		public bool PerformItemClick(View view, int position, long id)
		{
			if (ItemClick == null)
				return false;
			ItemClick(this, new ItemClickEventArgs(this, view, position, id));
			return true;
		}

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
			{
				Parent = parent;
				View = view;
				Position = position;
				Id = id;
			}

			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}
	}

	/// <summary>Shows one view per adapter item (all of them: nothing scrolls here), rebuilt when the adapter
	/// changes or says its data changed.</summary>
	public class GridView : AdapterView
	{
		BaseAdapter _adapter;

		public GridView(Context context) : base(context) { }

		public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public BaseAdapter Adapter
		{
			get => _adapter;
			set
			{
				if (_adapter != null)
					_adapter.Changed -= Fill;
				_adapter = value;
				if (_adapter != null)
					_adapter.Changed += Fill;
				Fill();
			}
		}

		void Fill()
		{
			RemoveAllViews();
			for (int i = 0; i < (_adapter?.Count ?? 0); i++)
				AddView(_adapter.GetView(i, null, this));
		}

		/// <summary>A tap on the item at the position.</summary>
		public bool PerformItemClick(int position)
		{
			return PerformItemClick(GetChildAt(position), position, _adapter.GetItemId(position));
		}
	}
}
