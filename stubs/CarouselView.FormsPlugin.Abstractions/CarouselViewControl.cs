// Stand-in for the CarouselView.FormsPlugin package: a view showing the item at Position, made from ItemTemplate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace CarouselView.FormsPlugin.Abstractions
{
    /// <summary>
    /// This stub shows only the item at Position and has no swiping, so Position changes only when
    /// code sets it; in the plugin, the user swipes between pages, which moves Position and raises
    /// PositionSelected.
    /// </summary>
    public class CarouselViewControl : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselViewControl), null,
                propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CarouselViewControl), null,
                propertyChanged: (bindable, oldValue, newValue) => ((CarouselViewControl)bindable).ShowCurrent());

        public static readonly BindableProperty PositionProperty =
            BindableProperty.Create(nameof(Position), typeof(int), typeof(CarouselViewControl), 0, BindingMode.TwoWay,
                propertyChanged: OnPositionChanged);

        /// <summary>
        /// Orientation and InterPageSpacing are only stored here and change nothing shown, while
        /// the plugin lays its pages out in that direction with that gap between them.
        /// </summary>
        public static readonly BindableProperty OrientationProperty =
            BindableProperty.Create(nameof(Orientation), typeof(CarouselViewOrientation), typeof(CarouselViewControl),
                CarouselViewOrientation.Horizontal);

        public static readonly BindableProperty InterPageSpacingProperty =
            BindableProperty.Create(nameof(InterPageSpacing), typeof(int), typeof(CarouselViewControl), 0);

        public event EventHandler<PositionSelectedEventArgs> PositionSelected;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public int Position
        {
            get { return (int)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        public CarouselViewOrientation Orientation
        {
            get { return (CarouselViewOrientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public int InterPageSpacing
        {
            get { return (int)GetValue(InterPageSpacingProperty); }
            set { SetValue(InterPageSpacingProperty, value); }
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var carousel = (CarouselViewControl)bindable;
            if (oldValue is INotifyCollectionChanged oldItems)
            {
                oldItems.CollectionChanged -= carousel.OnItemsCollectionChanged;
            }
            if (newValue is INotifyCollectionChanged newItems)
            {
                newItems.CollectionChanged += carousel.OnItemsCollectionChanged;
            }
            carousel.OnItemsChanged();
        }

        private static void OnPositionChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var carousel = (CarouselViewControl)bindable;
            carousel.ShowCurrent();
            carousel.PositionSelected?.Invoke(carousel, new PositionSelectedEventArgs { NewValue = (int)newValue });
        }

        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnItemsChanged();
        }

        // Brings Position into range of the items, shows that item and reports it, as a renderer does on binding.
        private void OnItemsChanged()
        {
            int count = Items().Count;
            if (count == 0)
            {
                Content = null;
                return;
            }

            int position = Math.Min(Math.Max(Position, 0), count - 1);
            if (position != Position)
            {
                // The Position change shows the item and raises PositionSelected.
                Position = position;
            }
            else
            {
                ShowCurrent();
                PositionSelected?.Invoke(this, new PositionSelectedEventArgs { NewValue = position });
            }
        }

        private void ShowCurrent()
        {
            var items = Items();
            if (ItemTemplate == null || Position < 0 || Position >= items.Count)
            {
                Content = null;
                return;
            }

            var view = ItemTemplate.CreateContent() as View;
            if (view != null)
            {
                view.BindingContext = items[Position];
            }
            Content = view;
        }

        private List<object> Items()
        {
            return ItemsSource == null ? new List<object>() : ItemsSource.Cast<object>().ToList();
        }
    }
}
