using Vine;
using Vine.Models;

namespace App.Tests;

public class PagingTests
{
    /// <summary>The feeds' paging, through the program's own Flickr source: page 1 with its two ads, then the short last page.</summary>
    [Fact]
    public async Task IncrementalSourceLoadsPagesWithAdsUntilAShortPage()
    {
        await using var service = new Service();
        using var alice = service.As("alice@example.com", "alice123");
        AuthUserHelper.Data.session_key = alice.DefaultRequestHeaders.GetValues("vine-session-id").Single();

        var feed = new IncrementalSource<Flickr, MediaDataItem>(service.Url + "timelines/graph");
        await feed.LoadMoreItemsAsync(1);
        Assert.Equal(22, feed.Count);
        Assert.Equal(new[] { "AD1", "AD2" }, feed.Where(i => i.userId == null).Select(i => i.postId));
        Assert.Equal("AD1", feed[3].postId);
        Assert.True(feed.HasMoreItems);

        await feed.LoadMoreItemsAsync(1);
        Assert.Equal(22 + 9, feed.Count);
        Assert.Equal("AD3", feed[22 + 3].postId);
        Assert.False(feed.HasMoreItems);
    }
}
