/*
 * Keeps the native grid's adapter in step with the element's Items, watching both for the
 * collection being replaced (a property change) and for in-place edits (CollectionChanged). _items
 * holds the collection that is currently subscribed, so the handler can be taken off it when Items
 * is replaced and when the renderer is disposed.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using Android.Widget;
using Xamarin.Forms.Platform.Android;
using TORDALOR.Droid.Adapters;
using TORDALOR.Models;
using GridView = TORDALOR.Controls.GridView;

namespace TORDALOR.Droid.Renderers
{
    /// <summary>
    /// Shows the grid's Items through GridViewAdapter and runs ItemSelected with the tapped article.
    /// </summary>
    public class GridViewRenderer : ViewRenderer<GridView, Android.Widget.GridView>
    {
        private ObservableCollection<Article> _items;

        protected override void OnElementChanged(ElementChangedEventArgs<GridView> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null || Element == null)
                return;

            var gridView = new Android.Widget.GridView(Context);
            gridView.ItemClick += GridView_ItemClick;
            SetNativeControl(gridView);
            UpdateItems();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == GridView.ItemsProperty.PropertyName)
                UpdateItems();
        }

        private void UpdateItems()
        {
            // Unhooking the old collection first stops its changes from reaching the grid once
            // Items points elsewhere.
            if (_items != null)
                _items.CollectionChanged -= Items_CollectionChanged;

            _items = Element.Items;

            if (_items != null)
                _items.CollectionChanged += Items_CollectionChanged;

            // Each collection gets its own new adapter; a null Items clears the grid.
            Control.Adapter = _items == null ? null : new GridViewAdapter(_items);
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Control.Adapter?.NotifyDataSetChanged();
        }

        private void GridView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // e.Position is used directly as an index into _items; e.g. tapping the third cell
            // runs ItemSelected with _items[2].
            Element.ItemSelected?.Execute(_items[e.Position]);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _items != null)
                _items.CollectionChanged -= Items_CollectionChanged;

            base.Dispose(disposing);
        }
    }
}
