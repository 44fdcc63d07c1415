// Stand-in for DLToolkit.Forms.Controls' FlowListView: a ListView that shows FlowItemsSource in rows
// of FlowColumnCount cells, each cell made from FlowColumnTemplate with its item as BindingContext.
// The ListView's own items are the rows (lists of items), made anew whenever FlowItemsSource is set
// (the app sets a new collection each time). A tap on a cell (its TapGestureRecognizer) sets
// FlowLastTappedItem and runs FlowItemTappedCommand with the item.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace DLToolkit.Forms.Controls
{
    public class FlowListView : ListView
    {
        public static readonly BindableProperty FlowColumnCountProperty = BindableProperty.Create(
            nameof(FlowColumnCount), typeof(int), typeof(FlowListView), 1,
            propertyChanged: (b, o, n) => ((FlowListView)b).BuildRows());

        /// <summary>
        /// Only setting a new collection rebuilds the rows, so items added to or removed from the
        /// same collection are not shown, unlike the library's FlowListView, which follows
        /// collections that raise CollectionChanged.
        /// </summary>
        public static readonly BindableProperty FlowItemsSourceProperty = BindableProperty.Create(
            nameof(FlowItemsSource), typeof(IEnumerable), typeof(FlowListView), null,
            propertyChanged: (b, o, n) => ((FlowListView)b).BuildRows());

        public static readonly BindableProperty FlowColumnTemplateProperty = BindableProperty.Create(
            nameof(FlowColumnTemplate), typeof(DataTemplate), typeof(FlowListView), null,
            propertyChanged: (b, o, n) => ((FlowListView)b).BuildRows());

        public static readonly BindableProperty FlowItemTappedCommandProperty = BindableProperty.Create(
            nameof(FlowItemTappedCommand), typeof(ICommand), typeof(FlowListView), null);

        public static readonly BindableProperty FlowLastTappedItemProperty = BindableProperty.Create(
            nameof(FlowLastTappedItem), typeof(object), typeof(FlowListView), null, BindingMode.TwoWay);

        public FlowListView()
        {
            SelectionMode = ListViewSelectionMode.None;
            ItemTemplate = new DataTemplate(() => new FlowRowCell(this));
        }

        public int FlowColumnCount
        {
            get => (int)GetValue(FlowColumnCountProperty);
            set => SetValue(FlowColumnCountProperty, value);
        }

        public IEnumerable FlowItemsSource
        {
            get => (IEnumerable)GetValue(FlowItemsSourceProperty);
            set => SetValue(FlowItemsSourceProperty, value);
        }

        public DataTemplate FlowColumnTemplate
        {
            get => (DataTemplate)GetValue(FlowColumnTemplateProperty);
            set => SetValue(FlowColumnTemplateProperty, value);
        }

        public ICommand FlowItemTappedCommand
        {
            get => (ICommand)GetValue(FlowItemTappedCommandProperty);
            set => SetValue(FlowItemTappedCommandProperty, value);
        }

        public object FlowLastTappedItem
        {
            get => GetValue(FlowLastTappedItemProperty);
            set => SetValue(FlowLastTappedItemProperty, value);
        }

        private void BuildRows()
        {
            var rows = new List<List<object>>();
            if (FlowItemsSource != null)
            {
                foreach (var item in FlowItemsSource)
                {
                    if (rows.Count == 0 || rows[rows.Count - 1].Count == FlowColumnCount)
                    {
                        rows.Add(new List<object>());
                    }
                    rows[rows.Count - 1].Add(item);
                }
            }
            ItemsSource = rows;
        }

        internal View CreateColumnView(object item)
        {
            var view = (View)FlowColumnTemplate.CreateContent();
            view.BindingContext = item;
            view.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() =>
            {
                FlowLastTappedItem = item;
                // A tap only sets FlowLastTappedItem and runs the command. This stub has no
                // FlowItemTapped event, which the library's FlowListView raises on a tap.
                if (FlowItemTappedCommand?.CanExecute(item) == true)
                {
                    FlowItemTappedCommand.Execute(item);
                }
            }) });
            return view;
        }
    }

    /// <summary>
    /// One row: a Grid of FlowColumnCount equal columns holding the cells of the row's items.
    /// </summary>
    internal class FlowRowCell : ViewCell
    {
        private readonly FlowListView _owner;

        public FlowRowCell(FlowListView owner)
        {
            _owner = owner;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            var grid = new Grid { ColumnSpacing = 0 };
            for (var i = 0; i < _owner.FlowColumnCount; i++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            }
            if (BindingContext is IList row && _owner.FlowColumnTemplate != null)
            {
                for (var i = 0; i < row.Count; i++)
                {
                    grid.Children.Add(_owner.CreateColumnView(row[i]), i, 0);
                }
            }
            View = grid;
        }
    }
}
