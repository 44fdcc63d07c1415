/*
 * A scrollable list built on a Grid: it creates one view per item of ItemsSource from ItemTemplate
 * and stacks those views inside a scroll view. Assigning ItemsSource rebuilds every child. Each
 * item view, and each child nested inside it in Layout<View> containers, shares one tap
 * recognizer. A tap plays a short scale pulse, then sets SelectedItem to the item and immediately
 * back to null. Each SelectedItem change raises SelectedItemChanged and runs SelectedCommand when
 * it can execute. ListOrientation and Spacing are only read during a rebuild.
 */
using System;
using System.Collections;
using System.Windows.Input;
using TORDALOR.Animations;
using Xamarin.Forms;

namespace TORDALOR.Controls
{
    public class StackedList : Grid
    {
        private readonly StackLayout _itemsStackLayout;
        private readonly MyScrollView _scrollView;
        private ICommand _innerSelectedCommand;
        public event EventHandler SelectedItemChanged;

        public StackOrientation ListOrientation { get; set; }

        public double Spacing { get; set; }

        public StackedList()
        {
            Spacing = 5;
            _scrollView = new MyScrollView();
            // Padding is copied once from the Grid's value at construction, so later Padding
            // changes do not reach the stack. Spacing, by contrast, is reapplied on every rebuild.
            _itemsStackLayout = new StackLayout { Padding = Padding, Spacing = Spacing, HorizontalOptions = LayoutOptions.FillAndExpand };
            _scrollView.Content = _itemsStackLayout;
            Children.Add(_scrollView);
        }
    public static readonly BindableProperty SelectedCommandProperty = BindableProperty.Create("SelectedCommand", typeof (ICommand),typeof(StackedList),default(ICommand),BindingMode.OneWay);

        public ICommand SelectedCommand
        {
            get { return (ICommand)GetValue(SelectedCommandProperty); }
            set { SetValue(SelectedCommandProperty, value); }
        }

    /// <summary>
    /// Only replacing the collection triggers a rebuild. Adding to or removing from the same
    /// collection is not observed here.
    /// </summary>
    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource",typeof (IEnumerable), typeof (StackedList),default(IEnumerable),BindingMode.TwoWay,null,ItemsSourceChanged);

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

    public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create("SelectedItem", typeof(object), typeof(StackedList), default(object), BindingMode.TwoWay, null, OnSelectedItemChanged);

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

    public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create("ItemTemplate",typeof (DataTemplate),typeof(StackedList),default(DataTemplate),BindingMode.OneWay);

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        private static void ItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (StackedList) bindable;

            control.SetItems();
        }

        protected virtual void SetItems()
        {
            // The old children are discarded, including their gesture recognizers, which
            // referenced the previous command.
            _itemsStackLayout.Children.Clear();

            _itemsStackLayout.Spacing = Spacing;

            // The command is created before any item view is built, because GetItemView copies
            // _innerSelectedCommand into each tap recognizer.
            _innerSelectedCommand = new Command<View>(async view =>
            {
                var storyBoard = new StoryBoard();
                // The pulse grows the tapped view to 1.025 scale and returns it to 1, with both
                // steps given a duration of "25".
                storyBoard.Animations.Add(new ScaleToAnimation { Scale = 1.025, Target = view, Duration = "25", });
                storyBoard.Animations.Add(new ScaleToAnimation { Scale = 1, Target = view, Duration = "25", });

                await storyBoard.Begin();

                // Setting the item and then null means a second tap on the same item still counts
                // as a change. Each tap therefore yields two notifications, and SelectedCommand
                // can receive null on the second one if CanExecute allows it.
                SelectedItem = view.BindingContext;
                SelectedItem = null;
            });

            _itemsStackLayout.Orientation = ListOrientation;
            _scrollView.Orientation = ListOrientation == StackOrientation.Vertical ? ScrollOrientation.Vertical : ScrollOrientation.Horizontal;

            // A null source leaves the list empty, but the orientation has already been applied.
            if (ItemsSource == null)
            {
                return;
            }

            foreach (var item in ItemsSource)
            {
                // Items whose template gives no View are left out.
                var itemView = GetItemView(item);
                if (itemView != null)
                    _itemsStackLayout.Children.Add(itemView);
            }

            // The selection is reset after a rebuild so that no stale item stays selected.
            SelectedItem = null;
        }

        protected virtual View GetItemView(object item)
        {
            // ItemTemplate must be set before a non-null ItemsSource is assigned, otherwise this
            // line dereferences null.
            var view = ItemTemplate.CreateContent() as View;
            if (view == null)
            {
                return null;
            }

            view.BindingContext = item;

            // CommandParameter is the root item view, so a tap on any nested child still resolves
            // to the item's BindingContext.
            var tapGesture = new TapGestureRecognizer
            {
                Command = _innerSelectedCommand,
                CommandParameter = view,
            };

            AddGesture(view, tapGesture);

            return view;
        }

        /// <summary>
        /// One recognizer instance is added to the view and, recursively, to every descendant
        /// reached through Layout&lt;View&gt; children. Children of other container types are not
        /// visited.
        /// </summary>
        private void AddGesture(View view, TapGestureRecognizer gesture)
        {
            view.GestureRecognizers.Add(gesture);

            var layout = view as Layout<View>;

            if (layout == null)
            {
                return;
            }

            foreach (var child in layout.Children)
            {
                AddGesture(child, gesture);
            }
        }

        private static void OnSelectedItemChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var stackedList = (StackedList)bindable;

            // The early return only applies when the same non-null value is set again. A null to
            // null change still raises the event and the command.
            if (newValue == oldValue && newValue != null)
            {
                return;
            }

            stackedList.SelectedItemChanged?.Invoke(stackedList, EventArgs.Empty);

            // A missing command, or a CanExecute result of false, skips execution, but the event
            // has already fired.
            if (stackedList.SelectedCommand?.CanExecute(newValue) ?? false)
            {
                stackedList.SelectedCommand?.Execute(newValue);
            }
        }
}
}
