using System.Threading.Tasks;

/// <summary>
/// A source that loads one page of items for a query; pages are numbered from 1.
/// </summary>
public interface IPagedSource<T>
{
    Task<IPagedResponse<T>> GetPage(string query, int pageIndex, int pageSize);
}
