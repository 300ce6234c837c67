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

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get; set; }
        public DataTemplateSelector ItemTemplateSelector { get; set; }
        public DataTemplate SelectedItemTemplate { get; set; }
        public object SelectedItem { get; set; }
        public SelectionMode SelectionMode { get; set; } = SelectionMode.Single;
        public ListViewItemStyle ItemStyle { get; set; }
        public ListViewItemStyle SelectedItemStyle { get; set; }
        public ListViewLayoutBase LayoutDefinition { get; set; }
        public bool IsItemSwipeEnabled { get; set; }
        public bool IsItemsReorderEnabled { get; set; }
        public Thickness SwipeOffset { get; set; }
        public double SwipeThreshold { get; set; }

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
    /// <summary>
    /// The library's SelectionMode also has a Multiple value; this stub has only None and Single.
    /// </summary>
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
    /// <summary>
    /// The library's Orientation also has Horizontal; this stub has only Vertical.
    /// </summary>
    public enum Orientation { Vertical }

    /// <summary>
    /// The library's Location also has side values such as Left, Top, Right and Bottom; this stub
    /// has only All and None.
    /// </summary>
    public enum Location { All, None }
}
