// Stand-in for the DLToolkit.Forms.Controls.FlowListView package: a ListView whose rows hold FlowColumnCount items each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace DLToolkit.Forms.Controls
{
    public class FlowListView : ListView
    {
        public static readonly BindableProperty FlowColumnCountProperty =
            BindableProperty.Create(nameof(FlowColumnCount), typeof(int), typeof(FlowListView), 1,
                propertyChanged: (bindable, oldValue, newValue) => ((FlowListView)bindable).BuildRows());

        public static readonly BindableProperty FlowItemsSourceProperty =
            BindableProperty.Create(nameof(FlowItemsSource), typeof(IList), typeof(FlowListView), null,
                propertyChanged: OnFlowItemsSourceChanged);

        public static readonly BindableProperty FlowColumnTemplateProperty =
            BindableProperty.Create(nameof(FlowColumnTemplate), typeof(DataTemplate), typeof(FlowListView), null,
                propertyChanged: (bindable, oldValue, newValue) => ((FlowListView)bindable).BuildRows());

        public FlowListView()
        {
            // Taps are per item, through each column's recognizer, so rows are not selected.
            SelectionMode = ListViewSelectionMode.None;
            ItemTemplate = new DataTemplate(() => new FlowRowCell(this));
        }

        public event EventHandler<ItemTappedEventArgs> FlowItemTapped;

        public int FlowColumnCount
        {
            get { return (int)GetValue(FlowColumnCountProperty); }
            set { SetValue(FlowColumnCountProperty, value); }
        }

        public IList FlowItemsSource
        {
            get { return (IList)GetValue(FlowItemsSourceProperty); }
            set { SetValue(FlowItemsSourceProperty, value); }
        }

        public DataTemplate FlowColumnTemplate
        {
            get { return (DataTemplate)GetValue(FlowColumnTemplateProperty); }
            set { SetValue(FlowColumnTemplateProperty, value); }
        }

        private static void OnFlowItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var list = (FlowListView)bindable;
            if (oldValue is INotifyCollectionChanged oldItems)
            {
                oldItems.CollectionChanged -= list.OnFlowItemsCollectionChanged;
            }
            if (newValue is INotifyCollectionChanged newItems)
            {
                newItems.CollectionChanged += list.OnFlowItemsCollectionChanged;
            }
            list.BuildRows();
        }

        private void OnFlowItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            BuildRows();
        }

        // Cuts FlowItemsSource into rows of FlowColumnCount items; a new list makes the ListView build new cells.
        private void BuildRows()
        {
            var rows = new List<FlowRow>();
            var items = FlowItemsSource;
            if (items != null)
            {
                int columns = Math.Max(FlowColumnCount, 1);
                for (int start = 0; start < items.Count; start += columns)
                {
                    var row = new FlowRow(start);
                    for (int index = start; index < items.Count && index < start + columns; index++)
                    {
                        row.Items.Add(items[index]);
                    }
                    rows.Add(row);
                }
            }
            ItemsSource = rows;
        }

        private View CreateColumn(object item, int index)
        {
            var view = FlowColumnTemplate?.CreateContent() as View ?? new ContentView();
            view.BindingContext = item;
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => FlowItemTapped?.Invoke(this, new ItemTappedEventArgs(null, item, index));
            view.GestureRecognizers.Add(tap);
            return view;
        }

        // One row of items and the index of its first item in FlowItemsSource.
        private sealed class FlowRow
        {
            public FlowRow(int firstIndex)
            {
                FirstIndex = firstIndex;
            }

            public int FirstIndex { get; }

            public List<object> Items { get; } = new List<object>();
        }

        // The row's cell: a Grid with one column per item, each made from FlowColumnTemplate.
        private sealed class FlowRowCell : ViewCell
        {
            private readonly FlowListView owner;

            public FlowRowCell(FlowListView owner)
            {
                this.owner = owner;
            }

            protected override void OnBindingContextChanged()
            {
                base.OnBindingContextChanged();
                var row = BindingContext as FlowRow;
                if (row == null)
                {
                    View = null;
                    return;
                }

                var grid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
                for (int column = 0; column < row.Items.Count; column++)
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                    var view = owner.CreateColumn(row.Items[column], row.FirstIndex + column);
                    Grid.SetColumn(view, column);
                    grid.Children.Add(view);
                }
                View = grid;
            }
        }
    }
}
