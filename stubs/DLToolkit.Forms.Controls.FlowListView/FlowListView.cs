// Stand-in for DLToolkit.Forms.Controls' FlowListView: a ListView that shows FlowItemsSource in rows
// of FlowColumnCount cells, each cell made from FlowColumnTemplate with its item as BindingContext.
// The ListView's own items are the rows (lists of items). A tap on a cell (its TapGestureRecognizer,
// or FlowPerformTap(item)) sets FlowLastTappedItem and runs FlowItemTappedCommand with the item.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Forms;

namespace DLToolkit.Forms.Controls
{
    public class FlowListView : ListView
    {
        public static readonly BindableProperty FlowColumnCountProperty = BindableProperty.Create(
            nameof(FlowColumnCount), typeof(int), typeof(FlowListView), 1,
            propertyChanged: (b, o, n) => ((FlowListView)b).BuildRows());

        public static readonly BindableProperty FlowItemsSourceProperty = BindableProperty.Create(
            nameof(FlowItemsSource), typeof(IEnumerable), typeof(FlowListView), null,
            propertyChanged: (b, o, n) => ((FlowListView)b).ItemsSourceChanged(o, n));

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

        /// <summary>
        /// What a tap on the cell of item does.
        /// </summary>
        public void FlowPerformTap(object item)
        {
            FlowLastTappedItem = item;
            var command = FlowItemTappedCommand;
            if (command != null && command.CanExecute(item))
            {
                command.Execute(item);
            }
        }

        private void ItemsSourceChanged(object oldValue, object newValue)
        {
            if (oldValue is INotifyCollectionChanged oldItems)
            {
                oldItems.CollectionChanged -= OnItemsChanged;
            }
            if (newValue is INotifyCollectionChanged newItems)
            {
                newItems.CollectionChanged += OnItemsChanged;
            }
            BuildRows();
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            BuildRows();
        }

        private void BuildRows()
        {
            var rows = new List<List<object>>();
            if (FlowItemsSource != null)
            {
                var columns = FlowColumnCount < 1 ? 1 : FlowColumnCount;
                foreach (var item in FlowItemsSource)
                {
                    if (rows.Count == 0 || rows[rows.Count - 1].Count == columns)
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
            var template = FlowColumnTemplate;
            if (template is DataTemplateSelector selector)
            {
                template = selector.SelectTemplate(item, this);
            }
            var view = (View)template.CreateContent();
            view.BindingContext = item;
            view.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => FlowPerformTap(item)) });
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
            var columns = _owner.FlowColumnCount < 1 ? 1 : _owner.FlowColumnCount;
            for (var i = 0; i < columns; i++)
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
