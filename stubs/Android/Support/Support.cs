// Stands in for the Android support libraries the head uses: Design (NavigationView, Snackbar), v4 (Fragment,
// FragmentStatePagerAdapter, ViewPager, NestedScrollView) and v7 (AppCompatActivity, SwitchCompat).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AView = Android.Views.View;

namespace Android.Support.Design.Widget
{
	/// <summary>The side menu: header views from app:headerLayout and the menu from app:menu.</summary>
	public class NavigationView : FrameLayout
	{
		const string AppNs = "http://schemas.android.com/apk/res-auto";
		readonly List<AView> _headers = new List<AView>();

		public NavigationView(Context context) : base(context) { }

		public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			var menu = attrs?.GetAttributeValue(AppNs, "menu");
			if (menu != null)
				Menu = new Menu(global::Android.App.Application.ResourceId(menu));
			var header = attrs?.GetAttributeValue(AppNs, "headerLayout");
			if (header != null)
				InflateHeaderView(global::Android.App.Application.ResourceId(header));
		}

		public IMenu Menu { get; private set; }
		public int HeaderCount => _headers.Count;

		public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

		public AView GetHeaderView(int index)
		{
			return index >= 0 && index < _headers.Count ? _headers[index] : null;
		}

		public AView InflateHeaderView(int res)
		{
			var view = LayoutInflater.From(Context).Inflate(res, this, false);
			_headers.Add(view);
			AddView(view);
			return view;
		}

		/// <summary>Checks the item, and unchecks the one checked before.</summary>
		public void SetCheckedItem(int id)
		{
			var item = Menu.FindItem(id);
			if (item == null || !item.IsCheckable)
				return;
			for (int i = 0; i < Menu.Size(); i++)
				Menu.GetItem(i).SetChecked(false);
			item.SetChecked(true);
		}

		/// <summary>A tap on a shown menu item: the listener runs, and a handled checkable item is checked.</summary>
		public bool SelectItem(IMenuItem item)
		{
			if (item == null || !item.IsVisible)
				return false;
			var args = new NavigationItemSelectedEventArgs(true, item);
			NavigationItemSelected?.Invoke(this, args);
			if (args.Handled)
				SetCheckedItem(item.ItemId);
			return args.Handled;
		}

		public class NavigationItemSelectedEventArgs : EventArgs
		{
			public NavigationItemSelectedEventArgs(bool handled, IMenuItem menuItem)
			{
				Handled = handled;
				MenuItem = menuItem;
			}

			public bool Handled { get; set; }
			public IMenuItem MenuItem { get; }
		}
	}

	/// <summary>A short message at the bottom of the screen; each one shown is kept for the phone.</summary>
	public class Snackbar : Java.Lang.Object
	{
		public const int LengthIndefinite = -2;
		public const int LengthShort = -1;
		public const int LengthLong = 0;

		public static readonly List<string> Shown = new List<string>();

		readonly string _text;

		Snackbar(string text)
		{
			_text = text;
		}

		public static Snackbar Make(AView view, string text, int duration)
		{
			if (view == null)
				throw new ArgumentException("No suitable parent found from the given view. Please provide a valid view.");
			return new Snackbar(text);
		}

		public void Show()
		{
			Shown.Add(_text);
		}
	}
}

namespace Android.Support.V4.App
{
	public class Fragment : Java.Lang.Object
	{
		public global::Android.OS.Bundle Arguments { get; set; }
		public AView View { get; private set; }

		public virtual void OnCreate(global::Android.OS.Bundle savedInstanceState) { }

		public virtual AView OnCreateView(LayoutInflater inflater, ViewGroup container, global::Android.OS.Bundle savedInstanceState)
		{
			return null;
		}

		public virtual void OnViewCreated(AView view, global::Android.OS.Bundle savedInstanceState) { }

		/// <summary>What the fragment manager does when the fragment is added to a container.</summary>
		internal void AddTo(ViewGroup container)
		{
			OnCreate(null);
			View = OnCreateView(LayoutInflater.From(container.Context), container, null);
			if (View == null)
				return;
			OnViewCreated(View, null);
			container.AddView(View);
		}

		internal void Remove()
		{
			View?.Parent?.RemoveView(View);
			View = null;
		}
	}

	public class FragmentManager : Java.Lang.Object { }

	public class FragmentActivity : global::Android.App.Activity
	{
		public FragmentManager SupportFragmentManager { get; } = new FragmentManager();
	}

	public abstract class FragmentStatePagerAdapter : global::Android.Support.V4.View.PagerAdapter
	{
		protected FragmentStatePagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public FragmentStatePagerAdapter(FragmentManager fm) { }

		public abstract Fragment GetItem(int position);

		public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
		{
			var fragment = GetItem(position);
			fragment.AddTo(container);
			return fragment;
		}

		public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
		{
			((Fragment)@object).Remove();
		}

		public override bool IsViewFromObject(AView view, Java.Lang.Object @object)
		{
			return ((Fragment)@object).View == view;
		}
	}
}

namespace Android.Support.V4.View
{
	public abstract class PagerAdapter : Java.Lang.Object
	{
		public const int PositionUnchanged = -1;
		public const int PositionNone = -2;

		protected PagerAdapter() { }

		protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		internal event Action Changed;

		public abstract int Count { get; }

		public virtual int GetItemPosition(Java.Lang.Object @object)
		{
			return PositionUnchanged;
		}

		public abstract Java.Lang.Object InstantiateItem(ViewGroup container, int position);

		public abstract void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object);

		public abstract bool IsViewFromObject(AView view, Java.Lang.Object @object);

		public void NotifyDataSetChanged()
		{
			Changed?.Invoke();
		}
	}

	/// <summary>Pages through the adapter's items; the current page and one on each side exist as views.</summary>
	public class ViewPager : ViewGroup
	{
		readonly SortedDictionary<int, Java.Lang.Object> _items = new SortedDictionary<int, Java.Lang.Object>();
		readonly List<IOnPageChangeListener> _listeners = new List<IOnPageChangeListener>();
		IOnPageChangeListener _listener;
		PagerAdapter _adapter;

		protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public ViewPager(Context context) : base(context) { }

		public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public int OffscreenPageLimit { get; set; } = 1;
		public int CurrentItem { get; private set; }

		public PagerAdapter Adapter
		{
			get => _adapter;
			set
			{
				if (_adapter != null)
				{
					_adapter.Changed -= DataSetChanged;
					foreach (var item in _items)
						_adapter.DestroyItem(this, item.Key, item.Value);
					_items.Clear();
				}
				_adapter = value;
				CurrentItem = 0;
				if (_adapter == null)
					return;
				_adapter.Changed += DataSetChanged;
				Populate();
			}
		}

		public void SetCurrentItem(int item, bool smoothScroll)
		{
			if (_adapter == null || _adapter.Count <= 0)
				return;
			item = Math.Max(0, Math.Min(item, _adapter.Count - 1));
			if (item == CurrentItem && _items.Count != 0)
				return;
			CurrentItem = item;
			Populate();
			_listener?.OnPageSelected(item);
			foreach (var listener in _listeners.ToList())
				listener.OnPageSelected(item);
		}

		public void SetOnPageChangeListener(IOnPageChangeListener listener)
		{
			_listener = listener;
		}

		public virtual void AddOnPageChangeListener(IOnPageChangeListener listener)
		{
			_listeners.Add(listener);
		}

		/// <summary>The view of the page at the position, while it exists.</summary>
		public AView GetPageView(int position)
		{
			if (!_items.TryGetValue(position, out var item))
				return null;
			for (int i = 0; i < ChildCount; i++)
				if (_adapter.IsViewFromObject(GetChildAt(i), item))
					return GetChildAt(i);
			return null;
		}

		void DataSetChanged()
		{
			foreach (var item in _items.ToList())
				if (_adapter.GetItemPosition(item.Value) == PagerAdapter.PositionNone)
				{
					_items.Remove(item.Key);
					_adapter.DestroyItem(this, item.Key, item.Value);
				}
			CurrentItem = Math.Max(0, Math.Min(CurrentItem, _adapter.Count - 1));
			Populate();
		}

		void Populate()
		{
			int first = Math.Max(0, CurrentItem - OffscreenPageLimit), last = Math.Min(_adapter.Count - 1, CurrentItem + OffscreenPageLimit);
			foreach (var item in _items.Where(i => i.Key < first || i.Key > last).ToList())
			{
				_items.Remove(item.Key);
				_adapter.DestroyItem(this, item.Key, item.Value);
			}
			for (int position = first; position <= last; position++)
				if (!_items.ContainsKey(position))
					_items[position] = _adapter.InstantiateItem(this, position);
		}

		public interface IOnPageChangeListener
		{
			void OnPageScrollStateChanged(int state);
			void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
			void OnPageSelected(int position);
		}

		public class SimpleOnPageChangeListener : Java.Lang.Object, IOnPageChangeListener
		{
			public virtual void OnPageScrollStateChanged(int state) { }

			public virtual void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }

			public virtual void OnPageSelected(int position) { }
		}
	}
}

namespace Android.Support.V4.Widget
{
	public class NestedScrollView : FrameLayout
	{
		public NestedScrollView(Context context) : base(context) { }
	}
}

namespace Android.Support.V7.App
{
	public class AppCompatActivity : global::Android.Support.V4.App.FragmentActivity { }
}

namespace Android.Support.V7.Widget
{
	public class SwitchCompat : AView
	{
		bool _checked;

		public SwitchCompat(Context context) : base(context) { }

		public global::Android.Graphics.Drawables.Drawable ThumbDrawable { get; } = new global::Android.Graphics.Drawables.Drawable();
		public global::Android.Graphics.Drawables.Drawable TrackDrawable { get; } = new global::Android.Graphics.Drawables.Drawable();

		public event EventHandler CheckedChange;

		public bool Checked
		{
			get => _checked;
			set
			{
				if (_checked == value)
					return;
				_checked = value;
				CheckedChange?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>A click toggles the switch, as a compound button does.</summary>
		public override bool PerformClick()
		{
			Checked = !Checked;
			return base.PerformClick();
		}
	}
}
