// Stand-in for Telerik UI for Xamarin's data controls: RadListView, its cells, layouts and styles.
using System;
using System.Collections;
using Telerik.XamarinForms.DataControls.ListView;
using SelectionMode = Telerik.XamarinForms.DataControls.ListView.SelectionMode;
using Xamarin.Forms;

namespace Telerik.XamarinForms.DataControls
{
    public class RadListView : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RadListView));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(RadListView));
        public static readonly BindableProperty ItemTemplateSelectorProperty = BindableProperty.Create(nameof(ItemTemplateSelector), typeof(DataTemplateSelector), typeof(RadListView));
        public static readonly BindableProperty SelectedItemTemplateProperty = BindableProperty.Create(nameof(SelectedItemTemplate), typeof(DataTemplate), typeof(RadListView));
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(RadListView), null, BindingMode.TwoWay);
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(RadListView), SelectionMode.Single);
        public static readonly BindableProperty ItemStyleProperty = BindableProperty.Create(nameof(ItemStyle), typeof(ListViewItemStyle), typeof(RadListView));
        public static readonly BindableProperty SelectedItemStyleProperty = BindableProperty.Create(nameof(SelectedItemStyle), typeof(ListViewItemStyle), typeof(RadListView));
        public static readonly BindableProperty LayoutDefinitionProperty = BindableProperty.Create(nameof(LayoutDefinition), typeof(ListViewLayoutBase), typeof(RadListView));
        public static readonly BindableProperty IsItemSwipeEnabledProperty = BindableProperty.Create(nameof(IsItemSwipeEnabled), typeof(bool), typeof(RadListView), false);
        public static readonly BindableProperty IsItemsReorderEnabledProperty = BindableProperty.Create(nameof(IsItemsReorderEnabled), typeof(bool), typeof(RadListView), false);
        public static readonly BindableProperty SwipeOffsetProperty = BindableProperty.Create(nameof(SwipeOffset), typeof(Thickness), typeof(RadListView), default(Thickness));
        public static readonly BindableProperty SwipeThresholdProperty = BindableProperty.Create(nameof(SwipeThreshold), typeof(double), typeof(RadListView), 0d);

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public DataTemplateSelector ItemTemplateSelector { get => (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty); set => SetValue(ItemTemplateSelectorProperty, value); }
        public DataTemplate SelectedItemTemplate { get => (DataTemplate)GetValue(SelectedItemTemplateProperty); set => SetValue(SelectedItemTemplateProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public ListViewItemStyle ItemStyle { get => (ListViewItemStyle)GetValue(ItemStyleProperty); set => SetValue(ItemStyleProperty, value); }
        public ListViewItemStyle SelectedItemStyle { get => (ListViewItemStyle)GetValue(SelectedItemStyleProperty); set => SetValue(SelectedItemStyleProperty, value); }
        public ListViewLayoutBase LayoutDefinition { get => (ListViewLayoutBase)GetValue(LayoutDefinitionProperty); set => SetValue(LayoutDefinitionProperty, value); }
        public bool IsItemSwipeEnabled { get => (bool)GetValue(IsItemSwipeEnabledProperty); set => SetValue(IsItemSwipeEnabledProperty, value); }
        public bool IsItemsReorderEnabled { get => (bool)GetValue(IsItemsReorderEnabledProperty); set => SetValue(IsItemsReorderEnabledProperty, value); }
        public Thickness SwipeOffset { get => (Thickness)GetValue(SwipeOffsetProperty); set => SetValue(SwipeOffsetProperty, value); }
        public double SwipeThreshold { get => (double)GetValue(SwipeThresholdProperty); set => SetValue(SwipeThresholdProperty, value); }

        public event EventHandler<ItemTapEventArgs> ItemTapped;

        // The device calls this when an item is tapped: the item is selected (unless selection is
        // off) and ItemTapped is raised.
        public void NotifyItemTapped(object item)
        {
            if (SelectionMode != SelectionMode.None)
                SelectedItem = item;
            ItemTapped?.Invoke(this, new ItemTapEventArgs(item));
        }
    }
}

namespace Telerik.XamarinForms.DataControls.ListView
{
    public enum SelectionMode { None, Single }

    public class ItemTapEventArgs : EventArgs
    {
        public ItemTapEventArgs(object item)
        {
            Item = item;
        }

        public object Item { get; }
    }

    public class ListViewTemplateCell : ViewCell
    {
    }

    public class ListViewItemStyle
    {
        public Color BackgroundColor { get; set; }
        public Common.Location BorderLocation { get; set; }
        public double BorderWidth { get; set; }
    }

    public abstract class ListViewLayoutBase
    {
        public double ItemLength { get; set; }
        public double HorizontalItemSpacing { get; set; }
        public double VerticalItemSpacing { get; set; }
    }

    public class ListViewLinearLayout : ListViewLayoutBase
    {
        public Common.Orientation Orientation { get; set; }
    }

    public class ListViewGridLayout : ListViewLayoutBase
    {
        public int SpanCount { get; set; }
    }
}

namespace Telerik.XamarinForms.Common
{
    public enum Orientation { Vertical }

    public enum Location { All, None }
}
