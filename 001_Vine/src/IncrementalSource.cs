using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.UI.Xaml.Data;

/// <summary>
/// A list that fills itself page by page from a paged source, for a list control that asks for
/// more items as the user scrolls. Pages are requested one at a time, starting at page 1.
/// </summary>
public class IncrementalSource<TSource, TItem> : ObservableCollection<TItem>, ISupportIncrementalLoading
    where TSource : IPagedSource<TItem>, new()
{
    private const int PageSize = 20;
    private readonly string query;
    private int pageIndex;
    private bool hasMoreItems = true;
    private Task<LoadMoreItemsResult> loading;

    public IncrementalSource(string query)
    {
        this.query = query;
    }

    public bool HasMoreItems
    {
        get { return hasMoreItems; }
    }

    public IAsyncOperation<LoadMoreItemsResult> LoadMoreItemsAsync(uint count)
    {
        // A request made while a page is loading waits for that page instead of asking again.
        if (loading == null || loading.IsCompleted)
        {
            loading = LoadPage();
        }
        return loading.AsAsyncOperation();
    }

    private async Task<LoadMoreItemsResult> LoadPage()
    {
        IPagedResponse<TItem> page = await new TSource().GetPage(query, ++pageIndex, PageSize);
        // A failed request (null) or a last page (VirtualCount 0) ends the list.
        if (page == null || page.VirtualCount == 0)
        {
            hasMoreItems = false;
        }
        if (page == null)
        {
            return new LoadMoreItemsResult { Count = 0 };
        }
        // The source reuses its Items collection for the next page, so the items are copied now.
        List<TItem> items = new List<TItem>(page.Items);
        foreach (TItem item in items)
        {
            Add(item);
        }
        return new LoadMoreItemsResult { Count = (uint)items.Count };
    }
}
