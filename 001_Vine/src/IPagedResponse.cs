using System.Collections.ObjectModel;

/// <summary>
/// One page of items; a VirtualCount of 0 means there are no further pages.
/// </summary>
public interface IPagedResponse<T>
{
    int VirtualCount { get; }
    ObservableCollection<T> Items { get; }
}
