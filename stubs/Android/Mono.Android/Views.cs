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
	/// <summary>
	/// Only Visible exists here, while Android's ViewStates also has Invisible and Gone.
	/// </summary>
	public enum ViewStates { Visible = 0 }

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
			var id = attrs.GetAttributeValue(Application.AndroidNs, "id");
			if (id != null)
				Id = Application.ResourceId(id);
		}

		protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public Context Context { get; }
		public int Id { get; set; }
		public ViewStates Visibility { get; set; }
		public ViewGroup Parent { get; internal set; }
		public bool HorizontalScrollBarEnabled { get; set; }
		public bool VerticalScrollBarEnabled { get; set; }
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

		/// <summary>
		/// The root passed on is ignored by this stub's inflater, so the view is never attached;
		/// Android attaches it to a non-null root and returns that root.
		/// </summary>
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
			return _children[index];
		}

		public void AddView(View child)
		{
			_children.Add(child);
			child.Parent = this;
		}

		public void RemoveView(View child)
		{
			_children.Remove(child);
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

		/// <summary>Called with no root here, so the view is not attached.</summary>
		public View Inflate(int resource, ViewGroup root)
		{
			return Create(Application.ResourceXml(resource).Root);
		}

		/// <summary>Called with attachToRoot false here: the root would give only layout parameters, which
		/// nothing uses here.</summary>
		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			return Create(Application.ResourceXml(resource).Root);
		}

		/// <summary>A tag names a class: "TextView" one in Android.Widget,
		/// "android.support.design.widget.NavigationView" its full name.</summary>
		View Create(XElement element)
		{
			var tag = element.Name.LocalName;
			var type = typeof(View).Assembly.GetType(tag.Contains(".")
				? string.Join(".", tag.Split('.').Select(s => char.ToUpperInvariant(s[0]) + s.Substring(1)))
				: "Android.Widget." + tag);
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
				return (string)_element.Attribute(XName.Get(name, namespaceUri));
			}
		}
	}

	public interface IMenuItem
	{
		int ItemId { get; }
		string Title { get; }
		bool IsVisible { get; }
		IMenuItem SetTitle(string title);
		IMenuItem SetVisible(bool visible);
		IMenuItem SetChecked(bool isChecked);
	}

	public interface IMenu
	{
		int Size();
		IMenuItem GetItem(int index);
	}

	/// <summary>A menu read from the app's Resources/menu/*.xml (items, also inside groups); all shown.</summary>
	sealed class Menu : IMenu
	{
		readonly List<IMenuItem> _items = new List<IMenuItem>();

		public Menu(int resource)
		{
			XNamespace android = Application.AndroidNs;
			// Only each item's id and title are read, and every item starts unchecked. Android's
			// menu inflater also applies android:checked, android:visible and the other item
			// attributes from the XML.
			foreach (var item in Application.ResourceXml(resource).Descendants("item"))
				_items.Add(new MenuItem
				{
					ItemId = Application.ResourceId((string)item.Attribute(android + "id")),
					Title = (string)item.Attribute(android + "title"),
					IsVisible = true
				});
		}

		public int Size() => _items.Count;

		public IMenuItem GetItem(int index) => _items[index];

		sealed class MenuItem : IMenuItem
		{
			public int ItemId { get; set; }
			public string Title { get; set; }
			public bool IsVisible { get; set; }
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

		public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public string Text { get; set; }
	}

	/// <summary>
	/// This stub has no (Context, IAttributeSet) constructor, so a Button tag in a layout makes
	/// Create throw. Android inflates Button from XML like any other widget.
	/// </summary>
	public class Button : TextView
	{
		public Button(Context context) : base(context) { }
	}

	public class ImageView : View
	{
		public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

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

		public event EventHandler<ItemClickEventArgs> ItemClick;

		/// <summary>A tap on the item at the position.</summary>
		public void PerformItemClick(int position)
		{
			ItemClick?.Invoke(this, new ItemClickEventArgs(position));
		}

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(int position)
			{
				Position = position;
			}

			public int Position { get; }
		}
	}

	/// <summary>Shows one view per adapter item (all of them: nothing scrolls here), rebuilt when the adapter
	/// changes or says its data changed.</summary>
	public class GridView : AdapterView
	{
		BaseAdapter _adapter;

		public GridView(Context context) : base(context) { }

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
			// GetView always gets a null convertView, and a view is built for every item. Android
			// builds only the visible cells and hands back old views for reuse.
			for (int i = 0; i < (_adapter?.Count ?? 0); i++)
				AddView(_adapter.GetView(i, null, this));
		}
	}
}
