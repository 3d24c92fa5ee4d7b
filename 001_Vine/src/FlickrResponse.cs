/*
 * Read-only pair handed back by Flickr.GetPage: the page's items, banners included, and the
 * virtual count it computed, which is 1000 or 0.
 */
using System.Collections.ObjectModel;
using Vine.Models;

namespace Vine
{
    public class FlickrResponse : IPagedResponse<MediaDataItem>
    {
        public FlickrResponse(ObservableCollection<MediaDataItem> items, int virtualCount)
        {
            Items = items;
            VirtualCount = virtualCount;
        }

        public int VirtualCount
        {
            get;
            private set;
        }

        public ObservableCollection<MediaDataItem> Items
        {
            get;
            private set;
        }
    }
}
