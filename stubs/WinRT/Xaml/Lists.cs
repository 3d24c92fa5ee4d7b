// Stand-in for the Windows Runtime's item controls (ItemsControl, Selector, ListView, GridView): items from
// ItemsSource or Items, one container per item built through ItemTemplate / ItemTemplateSelector with the item
// as DataContext, selection with SelectionChanged, and incremental loading as a list filling its viewport does.
using System;
using global::System.Collections;
using global::System.Collections.Generic;
using global::System.Collections.ObjectModel;
using global::System.Collections.Specialized;
using global::System.Linq;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Markup;
using WinRT.Host;

namespace Windows.UI.Xaml.Controls
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
        public SelectionChangedEventArgs(IList<object> removedItems, IList<object> addedItems) { RemovedItems = removedItems; AddedItems = addedItems; }
        public IList<object> AddedItems { get; }
        public IList<object> RemovedItems { get; }
    }

    public sealed class ItemCollection : ObservableCollection<object> { }

    [ContentProperty(Name = nameof(Items))]
    public class ItemsControl : Control
    {
        object _itemsSource;
        DataTemplate _itemTemplate;
        DataTemplateSelector _selector;
        INotifyCollectionChanged _observed;
        bool _askedForMore;
        internal readonly List<UIElement> Containers = new List<UIElement>();
        internal List<object> ItemList = new List<object>();

        public ItemsControl()
        {
            Items.CollectionChanged += (s, e) => { if (_itemsSource == null) Rebuild(); };
        }

        public ItemCollection Items { get; } = new ItemCollection();
        public DataTemplate ItemTemplate { get => _itemTemplate; set { _itemTemplate = value; Rebuild(true); } }
        public DataTemplateSelector ItemTemplateSelector { get => _selector; set { _selector = value; Rebuild(true); } }

        public object ItemsSource
        {
            get => _itemsSource;
            set
            {
                if (_observed != null) _observed.CollectionChanged -= OnSourceChanged;
                _itemsSource = value;
                _observed = value as INotifyCollectionChanged;
                if (_observed != null) _observed.CollectionChanged += OnSourceChanged;
                _askedForMore = false;
                Rebuild(true);
                AskForMoreOnce();
            }
        }

        void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs e) => Host.Post(() => Rebuild());

        internal override IEnumerable<UIElement> VisualChildren() => Containers;

        /// <summary>A list that comes on the screen fills its viewport: it asks an incremental source for more once.</summary>
        internal void AskForMoreOnce()
        {
            if (_askedForMore || !IsLive) return;
            _askedForMore = true;
            Host.Post(() => LoadMore());
        }

        /// <summary>Asks an incremental source for more items (what scrolling to the end does); false when it has none.</summary>
        internal bool LoadMore()
        {
            if (_itemsSource is ISupportIncrementalLoading inc && inc.HasMoreItems)
            {
                // Asks for a fixed 20 items and never awaits the returned operation. The Windows
                // Runtime's lists instead pick the count from what fits the viewport.
                inc.LoadMoreItemsAsync(20);
                return true;
            }
            return false;
        }

        internal virtual void OnItemsChanged() { }

        /// <summary>Makes one container per item, keeping the containers of items that are still there.</summary>
        internal void Rebuild(bool templatesChanged = false)
        {
            var items = (_itemsSource as IEnumerable ?? Items).Cast<object>().ToList();
            var old = new Dictionary<object, UIElement>(ReferenceEqualityComparer.Instance);
            if (!templatesChanged)
                for (int i = 0; i < ItemList.Count && i < Containers.Count; i++) if (ItemList[i] != null) old[ItemList[i]] = Containers[i];
            foreach (var c in Containers) Release(c);
            Containers.Clear();
            ItemList = items;
            foreach (var item in items)
            {
                var container = item != null && old.TryGetValue(item, out var kept) ? kept : ContainerFor(item);
                Containers.Add(container);
                Adopt(container);
            }
            OnItemsChanged();
        }

        UIElement ContainerFor(object item)
        {
            if (item is UIElement element) return element;
            var container = CreateContainer();
            container.DataContext = item;
            var template = _selector?.SelectTemplate(item, container) ?? _itemTemplate;
            container.Content = template != null ? template.LoadContent() : item;
            return container;
        }

        internal virtual ContentControl CreateContainer() => new ContentControl();

        internal override void OnLiveChanged() { if (IsLive) AskForMoreOnce(); }
    }

    /// <summary>Selected index and item of a selector, raising SelectionChanged on every change.</summary>
    internal sealed class SelectionModel
    {
        readonly ItemsControl _owner;
        readonly Action<SelectionChangedEventArgs> _raise;
        int _index = -1;
        object _item;
        public SelectionModel(ItemsControl owner, Action<SelectionChangedEventArgs> raise) { _owner = owner; _raise = raise; }

        public int SelectedIndex
        {
            get => _item == null ? -1 : _owner.ItemList.IndexOf(_item) is var i && i >= 0 ? i : _index;
            set => Set(value >= 0 && value < _owner.ItemList.Count ? _owner.ItemList[value] : null, value);
        }

        void Set(object item, int index)
        {
            if (item == null) index = -1;
            if (ReferenceEquals(item, _item) && index == _index) return;
            var removed = _item == null ? new List<object>() : new List<object> { _item };
            var added = item == null ? new List<object>() : new List<object> { item };
            _item = item;
            _index = index;
            for (int i = 0; i < _owner.Containers.Count; i++) if (_owner.Containers[i] is SelectorItem si) si.IsSelected = i == index;
            _raise(new SelectionChangedEventArgs(removed, added));
        }
    }

    public class ListViewBase : Selector
    {
        // The scroll viewer of the list's template, ahead of the items.
        readonly ScrollViewer _scrollViewer = new ScrollViewer();
        public ListViewBase() { Adopt(_scrollViewer); }
        internal override IEnumerable<UIElement> VisualChildren() => base.VisualChildren().Prepend(_scrollViewer);
        /// <summary>
        /// This value is stored but SelectionModel never reads it, so at most one item is selected
        /// whatever the mode. In the Windows Runtime the mode decides whether none, one or many
        /// items can be selected.
        /// </summary>
        public ListViewSelectionMode SelectionMode { get; set; } = ListViewSelectionMode.Single;
        /// <summary>
        /// This flag is only stored, and the stub has no ItemClick event. In the Windows Runtime,
        /// setting it makes clicks on items raise ItemClick.
        /// </summary>
        public bool IsItemClickEnabled { get; set; }
        /// <summary>
        /// Does nothing in this stub. The Windows Runtime scrolls the list until the item is in
        /// view.
        /// </summary>
        public void ScrollIntoView(object item) { }
    }

    public class ListView : ListViewBase { internal override ContentControl CreateContainer() => new ListViewItem(); }
    public class GridView : ListViewBase { internal override ContentControl CreateContainer() => new GridViewItem(); }
    public class ListViewItem : SelectorItem { }
    public class GridViewItem : SelectorItem { }
}

namespace Windows.UI.Xaml.Controls.Primitives
{
    public class Selector : ItemsControl
    {
        internal readonly SelectionModel Selection;
        public Selector() { Selection = new SelectionModel(this, e => SelectionChanged?.Invoke(this, e)); }
        public int SelectedIndex { get => Selection.SelectedIndex; set => Selection.SelectedIndex = value; }
        public event SelectionChangedEventHandler SelectionChanged;
    }
}
