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

		public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Menu = new Menu(global::Android.App.Application.ResourceId(attrs.GetAttributeValue(AppNs, "menu")));
			var header = LayoutInflater.From(context).Inflate(global::Android.App.Application.ResourceId(attrs.GetAttributeValue(AppNs, "headerLayout")), this, false);
			_headers.Add(header);
			AddView(header);
		}

		public IMenu Menu { get; }
		public int HeaderCount => _headers.Count;

		public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

		public AView GetHeaderView(int index)
		{
			return _headers[index];
		}

		/// <summary>Checks the item, and unchecks the others.</summary>
		public void SetCheckedItem(int id)
		{
			for (int i = 0; i < Menu.Size(); i++)
				Menu.GetItem(i).SetChecked(Menu.GetItem(i).ItemId == id);
		}

		/// <summary>A tap on a menu item: the listener runs.</summary>
		public void SelectItem(IMenuItem item)
		{
			NavigationItemSelected?.Invoke(this, new NavigationItemSelectedEventArgs(item));
		}

		public class NavigationItemSelectedEventArgs : EventArgs
		{
			public NavigationItemSelectedEventArgs(IMenuItem menuItem)
			{
				MenuItem = menuItem;
			}

			public IMenuItem MenuItem { get; }
		}
	}

	/// <summary>A short message at the bottom of the screen (nothing in the app shows one).</summary>
	public class Snackbar : Java.Lang.Object
	{
		public const int LengthShort = -1;

		/// <summary>
		/// The view, text and duration are ignored, and Show does nothing. Android's Snackbar
		/// displays the text at the bottom of a parent found from the view.
		/// </summary>
		public static Snackbar Make(AView view, string text, int duration)
		{
			return new Snackbar();
		}

		public void Show() { }
	}
}

namespace Android.Support.V4.App
{
	public class Fragment : Java.Lang.Object
	{
		public AView View { get; private set; }

		public global::Android.OS.Bundle Arguments { get; set; }

		public virtual void OnCreate(global::Android.OS.Bundle savedInstanceState) { }

		public virtual AView OnCreateView(LayoutInflater inflater, ViewGroup container, global::Android.OS.Bundle savedInstanceState)
		{
			return null;
		}

		public virtual void OnViewCreated(AView view, global::Android.OS.Bundle savedInstanceState) { }

		/// <summary>What the fragment manager does when the fragment is added to a container.</summary>
		internal void AddTo(ViewGroup container)
		{
			// This runs at once and calls only these three callbacks. Android's fragment manager
			// also calls OnAttach, OnStart, OnResume and others, and this adapter's transactions
			// are committed only in FinishUpdate.
			OnCreate(null);
			View = OnCreateView(LayoutInflater.From(container.Context), container, null);
			OnViewCreated(View, null);
			container.AddView(View);
		}

		internal void Remove()
		{
			View.Parent.RemoveView(View);
			View = null;
		}
	}

	public class FragmentManager : Java.Lang.Object { }

	public abstract class FragmentStatePagerAdapter : global::Android.Support.V4.View.PagerAdapter
	{
		protected FragmentStatePagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		/// <summary>
		/// The fragment manager is ignored: InstantiateItem adds each fragment's view straight to
		/// the pager.
		/// </summary>
		public FragmentStatePagerAdapter(FragmentManager fm) { }

		public abstract Fragment GetItem(int position);

		public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
		{
			var fragment = GetItem(position);
			fragment.AddTo(container);
			return fragment;
		}

		/// <summary>
		/// No state is saved here. Android's FragmentStatePagerAdapter saves the fragment's state
		/// in DestroyItem and restores it when the page is created again.
		/// </summary>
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
		const int OffscreenPageLimit = 1;
		readonly SortedDictionary<int, Java.Lang.Object> _items = new SortedDictionary<int, Java.Lang.Object>();
		IOnPageChangeListener _listener;
		PagerAdapter _adapter;

		protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public ViewPager(Context context) : base(context) { }

		public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public int CurrentItem { get; private set; }

		/// <summary>Set once, before the pager shows.</summary>
		public PagerAdapter Adapter
		{
			get => _adapter;
			set
			{
				_adapter = value;
				_adapter.Changed += DataSetChanged;
				Populate();
			}
		}

		/// <summary>With no pages there is nothing to select.</summary>
		public void SetCurrentItem(int item, bool smoothScroll)
		{
			if (_adapter.Count == 0)
				return;
			item = Math.Max(0, Math.Min(item, _adapter.Count - 1));
			if (item == CurrentItem && _items.Count != 0)
				return;
			// smoothScroll is ignored: the page changes at once, and OnPageScrolled and
			// OnPageScrollStateChanged are never called, unlike on Android.
			CurrentItem = item;
			Populate();
			_listener?.OnPageSelected(item);
		}

		public void SetOnPageChangeListener(IOnPageChangeListener listener)
		{
			_listener = listener;
		}

		/// <summary>Nothing adds one here: InfiniteViewPager, the only pager, overrides this.</summary>
		public virtual void AddOnPageChangeListener(IOnPageChangeListener listener) { }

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
	public class AppCompatActivity : global::Android.App.Activity
	{
		public global::Android.Support.V4.App.FragmentManager SupportFragmentManager { get; } = new global::Android.Support.V4.App.FragmentManager();
	}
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
