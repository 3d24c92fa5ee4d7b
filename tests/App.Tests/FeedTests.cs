/*
 * Checks the feeds and the post viewer against the service's seed data: the Home lists, paging on
 * the timeline page, channels, playing and stepping through posts, likes, comments, revines, share
 * and save, delete, follow and ads. Home signs in and dismisses the first-run app bar hint, and
 * returns a run the calling test must dispose. Section cuts one list out of the indented screen
 * text, so an assertion about item indexes or texts cannot match another list. Where a test checks
 * state at the service, a second client from Service.As reads it directly, and post ids are taken
 * from the player's video URL.
 */
namespace App.Tests;

public class FeedTests
{
    /// <summary>Alice signed in on Home, the first-run app bar hint dismissed.</summary>
    static AppRun Home(Service service, string email = "alice@example.com", string password = "alice123")
    {
        var app = new AppRun(service);
        app.SignIn(email, password);
        // The dismiss closes the app bar hint shown on the first Home visit; the caller owns the
        // returned AppRun and disposes it.
        app.Do("dismiss");
        return app;
    }

    /// <summary>The lines of a list's items in a screen, from the list's line to the next line as shallow as it.</summary>
    static string Section(string screen, string start)
    {
        // The start text must occur on some line. The section ends at the next non-blank line
        // indented no deeper than the start line, and when none follows, FindIndex gives -1 and
        // the section runs to the end. For a list line indented four spaces, items at six spaces
        // stay in and the next sibling at four ends it.
        var lines = screen.Split('\n');
        var i = Array.FindIndex(lines, l => l.Contains(start));
        var indent = lines[i].Length - lines[i].TrimStart().Length;
        var end = Array.FindIndex(lines, i + 1, l => l.Trim().Length > 0 && l.Length - l.TrimStart().Length <= indent);
        return string.Join("\n", lines[i..(end < 0 ? lines.Length : end)]);
    }

    [Fact]
    public async Task HomeShowsTimelineAndPopularCappedAt15_FeaturedTile_Badge_AppBarHintOnce()
    {
        await using var service = new Service();
        string appData;
        using (var app = new AppRun(service))
        {
            var screen = app.SignIn();
            Assert.Contains("AppBar #topAppBar", screen);
            var timeline = Section(screen, "GridView #lstTimeLine");
            // Home shows items up to index 14 and not 15 in the timeline, and the timeline carries
            // the banner image among its items.
            Assert.Contains("[14]", timeline);
            Assert.DoesNotContain("[15]", timeline);
            Assert.Contains("src=ms-appx:///Images/Banner_InPic.jpg", timeline);
            Assert.Contains("[14]", Section(screen, "GridView #lstPopular"));
            // The featured tile's image comes from the service's avatars path, and the
            // notification badge reads 13 for alice.
            Assert.Contains("Image #ImgFeatured src=" + service.Url + "avatars/", screen);
            Assert.Contains("TextBlock #txtNotificationCount \"13\"", screen);
            appData = app.AppData;
            app.Quit();
        }
        // A second run on the same data folder no longer shows the app bar, because the hint is
        // shown only once.
        using var again = new AppRun(service, appData);
        again.Do("wait 1200");
        Assert.DoesNotContain("AppBar #topAppBar", again.Show());
    }

    [Fact]
    public async Task TimelinePageLoadsTheNextPageOnScrollAndStopsAtTheEnd_EmptyFeedShowsNoPosts()
    {
        await using var service = new Service();
        using (var app = Home(service))
        {
            // The timeline page shows items up to index 30, and scrolling for the next page
            // reports that there are no more.
            app.Do("tap btnTimeLine");
            var list = Section(app.Show(), "GridView #lstFeedF");
            Assert.Contains("[30]", list);
            Assert.DoesNotContain("[31]", list);
            Assert.Contains("(no more items)", app.Do("scroll lstFeedF"));
            app.Do("back");
            app.Do("tap btnPopular");
            Assert.Contains("PopularPage", app.Show());
        }
        // frank's feed is empty, so the no-posts text shows and the list has no item 0.
        using var frank = Home(service, "frank@example.com", "frank123");
        frank.Do("tap btnTimeLine");
        var screen = frank.Show();
        Assert.Contains("TextBlock \"No posts\"", Section(screen, "#NoPostsGridF"));
        Assert.DoesNotContain("[0]", Section(screen, "GridView #lstFeedF"));
    }

    [Fact]
    public async Task ChannelTileOpensTheChannelWithItsTitleAndPosts()
    {
        await using var service = new Service();
        using var app = Home(service);
        app.Do("tap btnChannels");
        app.Do("tap bdComedy");
        var screen = app.Show();
        Assert.Contains("ChannelPage", screen);
        Assert.Contains("TextBlock #txtLocationName \"Comedy\"", screen);
        Assert.Contains("[0]", Section(screen, "GridView #lstFeedF"));
    }

    [Fact]
    public async Task ViewerPlaysStepsOverAdsHasNoNextOnTheLastPostPausesAndStopsOnDismiss()
    {
        await using var service = new Service();
        using var app = Home(service);
        // Selecting an item opens the viewer, which plays that post's video from the service.
        app.Do("select lstTimeLine 2");
        var screen = app.Show();
        Assert.Contains("MediaPlayer #SMFPlay src=" + service.Url + "videos/", screen);
        Assert.Contains(" Playing", screen);
        Assert.Contains("Grid #btnNext", screen);
        var first = Section(screen, "MediaPlayer #SMFPlay");
        app.Do("tap btnNext");
        var next = Section(app.Show(), "MediaPlayer #SMFPlay");
        // Next moves to a different post and steps over the banner item, so the new player section
        // has no Banner.
        Assert.NotEqual(first, next);
        Assert.DoesNotContain("Banner", next);
        app.Do("tap SMFPlay");
        Assert.Contains(" Paused", app.Show());
        app.Do("dismiss");
        Assert.DoesNotContain("SMFPlay", app.Show());

        // Item 14 is the last one shown, so only the previous button remains.
        app.Do("select lstTimeLine 14");
        screen = app.Show();
        Assert.Contains("Grid #btnPrevious", screen);
        Assert.DoesNotContain("Grid #btnNext", screen);
    }

    [Fact]
    public async Task LikeAndUnlikeSwapTheButtonsAndChangeTheServiceCount()
    {
        await using var service = new Service();
        using var bob = service.As("bob@example.com", "bob123");
        // bob's client reads the post's like count at the service, separately from the app signed
        // in as alice.
        int Likes(string id) => Service.Get(bob, "timelines/posts/" + id).GetProperty("records")[0].GetProperty("likes").GetProperty("count").GetInt32();
        using var app = Home(service);
        app.Do("select lstTimeLine 0");
        // The post id is the file name after videos/ in the player's source, up to the first dot:
        // a source ending in videos/42.mp4 gives 42.
        var id = Section(app.Show(), "MediaPlayer #SMFPlay").Split("videos/")[1].Split('.')[0];
        var before = Likes(id);
        app.Do("tap btnLike");
        Assert.Contains("#btnDislike", app.Show());
        Assert.Equal(before + 1, Likes(id));
        app.Do("dismiss");
        app.Do("select lstTimeLine 0");
        // Reopening the post still shows the liked state, and unliking returns the count to its
        // first value.
        Assert.Contains("#btnDislike", app.Show());
        app.Do("tap btnDislike");
        Assert.Contains("#btnLike", app.Show());
        Assert.Equal(before, Likes(id));
    }

    [Fact]
    public async Task CommentIsPostedAndShownFirstWithTimes_CounterShowsCharactersLeft()
    {
        await using var service = new Service();
        using var app = Home(service);
        app.Do("appbar");
        app.Do("tap btnProfile");
        app.Do("select lstFeedF 0");
        var comments = Section(app.Show(), "ListView #lstComments");
        // The profile's first post opens with an existing comment shown with a relative time.
        Assert.Matches("TextBlock \"Do it again\"\\s+TextBlock \"1 y\"", comments);
        app.Do("type txtComment Hello there");
        // Typing "Hello there", 11 characters, leaves the counter at 109.
        Assert.Contains("TextBlock #txtCommentLength \"109\"", app.Show());
        app.Do("key txtComment Enter");
        comments = Section(app.Show(), "ListView #lstComments");
        // After Enter the new comment is item 0, with alice's name and "Just Now", and it is still
        // listed after the post is reopened.
        Assert.Matches("\\[0\\]\\s+Image[^\\n]*\\s+HyperlinkButton \"Alice Archer\"[^\\n]*\\s+TextBlock \"Hello there\"\\s+TextBlock \"Just Now\"", comments);
        app.Do("dismiss");
        app.Do("select lstFeedF 0");
        Assert.Contains("TextBlock \"Hello there\"", Section(app.Show(), "ListView #lstComments"));
    }

    [Fact]
    public async Task RevineAndUndoAreRecordedAtTheService()
    {
        await using var service = new Service();
        using var alice = service.As("alice@example.com", "alice123");
        // myRepostId is read as text, and "0" means alice has no revine of the post.
        string Reposted(string id) => Service.Get(alice, "timelines/posts/" + id).GetProperty("records")[0].GetProperty("myRepostId").ToString();
        using var app = Home(service);
        app.Do("select lstTimeLine 0");
        var id = Section(app.Show(), "MediaPlayer #SMFPlay").Split("videos/")[1].Split('.')[0];
        app.Do("tap btnRePost");
        Assert.Contains("#btnRePosted", app.Show());
        Assert.NotEqual("0", Reposted(id));
        app.Do("tap btnRePosted");
        // The trailing space keeps #btnRePosted from matching.
        Assert.Contains("#btnRePost ", app.Show());
        Assert.Equal("0", Reposted(id));
    }

    [Fact]
    public async Task ShareGivesTheOpenPostsTitleAndLink_SaveKeepsTheVideo()
    {
        await using var service = new Service();
        using var app = Home(service);
        // Sharing with no post open must not end in an unhandled error.
        Assert.DoesNotContain("unhandled", app.Do("share"));
        app.Do("select lstTimeLine 0");
        var shared = app.Do("share");
        Assert.Matches("share: title=\"Vine post by Dave Diaz\" link=" + service.Url + "v/\\d+", shared);
        app.Do("tap btnSave");
        Assert.Contains("#btnSaved", app.Show());
        // Saving writes one file under Videos/Vine/SavedVideos in the data folder, and reopening
        // the post keeps the saved button.
        var saved = Directory.GetFiles(Path.Combine(app.AppData, "Videos", "Vine", "SavedVideos"));
        Assert.Single(saved);
        Assert.Contains("stand-in video", File.ReadAllText(saved[0]));
        app.Do("dismiss");
        app.Do("select lstTimeLine 0");
        Assert.Contains("#btnSaved", app.Show());
    }

    [Fact]
    public async Task DeleteRemovesTheOwnPostAtTheServiceAndFromTheList()
    {
        await using var service = new Service();
        using var alice = service.As("alice@example.com", "alice123");
        // Counts alice's posts on the first page of twenty at the service.
        int Posts() => Service.Get(alice, "timelines/users/1001?page=1&size=20").GetProperty("records").GetArrayLength();
        var before = Posts();
        using var app = Home(service);
        // Item 12 is alice's post on Home; deleting it removes her name from the timeline and one
        // post from the service.
        app.Do("select lstTimeLine 12");
        app.Do("tap btnDelete");
        Assert.DoesNotContain("Alice Archer", Section(app.Show(), "GridView #lstTimeLine"));
        Assert.Equal(before - 1, Posts());
        app.Do("appbar");
        app.Do("tap btnProfile");
        Assert.Contains("TextBlock \"2009\"", Section(app.Show(), "GridView #lstFeedF"));
        // On the profile, item 1 is the post showing 2009; deleting it closes the viewer and
        // brings the count down by two in all.
        app.Do("select lstFeedF 1");
        app.Do("tap btnDelete");
        Assert.DoesNotContain("SMFPlay", app.Show());
        Assert.Equal(before - 2, Posts());
        Assert.DoesNotContain("TextBlock \"2009\"", Section(app.Show(), "GridView #lstFeedF"));
    }

    [Fact]
    public async Task ViewerShowsTheRealFollowStateAndFollowingChangesIt()
    {
        await using var service = new Service();
        using var alice = service.As("alice@example.com", "alice123");
        int Following(string id) => Service.Get(alice, "users/profiles/" + id).GetProperty("following").GetInt32();
        using var app = Home(service);
        app.Do("select lstTimeLine 0");
        // The viewer starts on Unfollow because alice follows the author of item 0, and the
        // service's following value for user 1004 follows each tap.
        Assert.Contains("Border #btnUnfollow", app.Show());
        app.Do("tap btnUnfollow");
        Assert.Contains("Border #btnFollow", app.Show());
        Assert.Equal(0, Following("1004"));
        app.Do("tap btnFollow");
        Assert.Equal(1, Following("1004"));
    }

    [Fact]
    public async Task SelectingAnAdLaunchesItsStoreLink()
    {
        await using var service = new Service();
        using var app = Home(service);
        // Items 3 and 11 are ads, and selecting one prints a launch line with its store link.
        Assert.Contains("launch: http://apps.microsoft.com/windows/en-us/app/35c7c95e", app.Do("select lstTimeLine 3"));
        Assert.Contains("launch: http://apps.microsoft.com/windows/en-us/app/primetube", app.Do("select lstTimeLine 11"));
    }
}
