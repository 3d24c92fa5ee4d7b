// Stand-in for the web service, part 2: the in-memory state (loaded from seed.json) and the JSON
// records the app's models read (Models/MediaModel.cs, FollowUser.cs, FollowData.cs, ...),
// computed per caller.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace VineService;

public class User
{
    public long Id, TwitterId;
    public string Email, Password, Username, Avatar, Description, Location, Phone;
    public bool Private;
}

public class TwitterAccount { public long Id; public string ScreenName, Password; public List<string> Friends = new(); }

public class Post
{
    public long Id, UserId;
    public int Channel;
    public string Description, Video;
    public List<string> Tags = new();
    public DateTime Created;
}

public class Follow { public long Id, Follower, Followee; public DateTime Created; }

/// <summary>A like or a repost of a post by a user.</summary>
public class Act { public long Id, UserId, PostId; public DateTime Created; }

public class Comment : Act { public string Text; }

/// <summary>One line of a timeline: a post, shown on its own or through a repost.</summary>
public record Entry(Post Post, Act Repost)
{
    public DateTime At => Repost?.Created ?? Post.Created;
}

public class Store
{
    public List<User> Users = new();
    public List<TwitterAccount> TwitterAccounts = new();
    public List<Post> Posts = new();
    public List<Follow> Follows = new();
    public List<Act> Likes = new(), Reposts = new();
    public List<Comment> Comments = new();
    [JsonIgnore] public Dictionary<string, long> Sessions = new();                 // session key -> user id
    [JsonIgnore] public Dictionary<string, TwitterGrant> TwitterTokens = new();    // oauth token -> grant
    [JsonIgnore] public Dictionary<long, DateTime> NotificationsSeen = new();      // user id -> last fetch
    [JsonIgnore] public Dictionary<string, (byte[] Bytes, string Type)> Avatars = new(); // uploaded, by name
    [JsonIgnore] public Dictionary<string, long> TagIds = new();
    long lastId;

    public record TwitterGrant(long AccountId, string Secret);

    public static Store Load(string path)
    {
        var options = new JsonSerializerOptions(JsonSerializerDefaults.Web) { IncludeFields = true };
        var s = JsonSerializer.Deserialize<Store>(File.ReadAllText(path), options);
        s.lastId = s.Users.Select(u => u.Id).Concat(s.Posts.Select(p => p.Id)).DefaultIfEmpty(0).Max();
        foreach (var f in s.Follows) f.Id = s.NextId();
        foreach (var a in s.Likes.Concat(s.Reposts).Concat(s.Comments)) a.Id = s.NextId();
        return s;
    }

    public long NextId() => ++lastId;
    public static string NewKey() => Guid.NewGuid().ToString("N");
    public User User(long id) => Users.FirstOrDefault(u => u.Id == id);
    public Post Post(long id) => Posts.FirstOrDefault(p => p.Id == id);
    public bool IsFollowing(long follower, long followee) => Follows.Any(f => f.Follower == follower && f.Followee == followee);
    public int LikeCount(long postId) => Likes.Count(l => l.PostId == postId);
    public long TagId(string tag) => TagIds.TryGetValue(tag, out var id) ? id : TagIds[tag] = NextId();

    public string SignIn(User u)
    {
        var key = $"{u.Id}-{NewKey()}";
        Sessions[key] = u.Id;
        return key;
    }

    /// <summary>Posts and reposts of the given users, newest first, each post once.</summary>
    public IEnumerable<Entry> Feed(Func<long, bool> byUser) =>
        Posts.Where(p => byUser(p.UserId)).Select(p => new Entry(p, null))
            .Concat(Reposts.Where(r => byUser(r.UserId)).Select(r => new Entry(Post(r.PostId), r)))
            .OrderByDescending(e => e.At).DistinctBy(e => e.Post.Id);

    public IEnumerable<Entry> ByLikes(IEnumerable<Post> posts) =>
        posts.OrderByDescending(p => LikeCount(p.Id)).ThenByDescending(p => p.Created).Select(p => new Entry(p, null));

    /// <summary>Follows of the user, likes of and comments on the user's posts by others, newest first.</summary>
    public IEnumerable<(int Type, long Id, User Actor, Post Post, string Text, DateTime Created)> Notifications(long userId) =>
        Follows.Where(f => f.Followee == userId).Select(f => (Type: 1, f.Id, Actor: User(f.Follower), Post: (Post)null, Text: (string)null, f.Created))
            .Concat(Likes.Select(l => (Type: 2, l.Id, Actor: User(l.UserId), Post: Post(l.PostId), Text: (string)null, l.Created)))
            .Concat(Comments.Select(c => (Type: 3, c.Id, Actor: User(c.UserId), Post: Post(c.PostId), c.Text, c.Created)))
            .Where(n => n.Actor.Id != userId && (n.Post == null || n.Post.UserId == userId))
            .OrderByDescending(n => n.Created);

    public void RemovePost(Post p)
    {
        Posts.Remove(p);
        Likes.RemoveAll(a => a.PostId == p.Id);
        Reposts.RemoveAll(a => a.PostId == p.Id);
        Comments.RemoveAll(a => a.PostId == p.Id);
    }
}

/// <summary>The JSON records as one caller sees them; urls are made absolute from the request's host.</summary>
public class View(Store s, User me, string root)
{
    static readonly object[] None = [];

    public static string Iso(DateTime t) => t.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss.ffffff", CultureInfo.InvariantCulture);
    public string Abs(string path) => string.IsNullOrEmpty(path) || path.Contains("://") ? path : root + "/" + path.TrimStart('/');
    int Follows(User u) => me != null && s.IsFollowing(me.Id, u.Id) ? 1 : 0;

    public object Login(User u) => new { username = u.Username, userId = u.Id, key = s.SignIn(u), edition = "US" };

    public object Profile(User u)
    {
        bool self = me?.Id == u.Id;
        return new
        {
            userId = u.Id, username = u.Username, avatarUrl = Abs(u.Avatar), description = u.Description ?? "", location = u.Location ?? "",
            email = self ? u.Email ?? "" : null, phoneNumber = self ? u.Phone ?? "" : null, @private = u.Private ? 1 : 0, following = Follows(u),
            followerCount = s.Follows.Count(f => f.Followee == u.Id), followingCount = s.Follows.Count(f => f.Follower == u.Id),
            postCount = s.Feed(id => id == u.Id).Count(), authoredPostCount = s.Posts.Count(p => p.UserId == u.Id),
            likeCount = s.Likes.Count(l => l.UserId == u.Id), edition = "US", twitterConnected = u.TwitterId != 0 ? 1 : 0,
            twitterId = u.TwitterId != 0 ? u.TwitterId : (long?)null, includePromoted = 0, explicitContent = 0, blocked = 0,
            blocking = 0, verified = 0, facebookConnected = 0, repostsEnabled = 1,
        };
    }

    /// <summary>User2, CommentUser, FindUser and FindFriendUser: the short form nested in other records.</summary>
    public object Brief(User u) => new
    {
        username = u.Username, verified = 0, description = u.Description ?? "", avatarUrl = Abs(u.Avatar), userId = u.Id,
        @private = u.Private ? 1 : 0, location = u.Location ?? "", unflaggable = 0,
    };

    /// <summary>FollowRecord, SearchUserRecord, FindDatum and FindFriendDatum share these members.</summary>
    public object Person(User u) => new
    {
        username = u.Username, verified = 0, description = u.Description ?? "", location = u.Location ?? "", followRequested = 0,
        avatarUrl = Abs(u.Avatar), following = Follows(u), blocked = 0, userId = u.Id, @private = u.Private ? 1 : 0, user = Brief(u),
    };

    /// <summary>MediaDataItem.</summary>
    public object Post(Entry e)
    {
        var p = e.Post;
        var u = s.User(p.UserId);
        var by = e.Repost == null ? null : s.User(e.Repost.UserId);
        return new
        {
            postId = p.Id.ToString(), userId = u.Id.ToString(), username = u.Username, avatarUrl = Abs(u.Avatar),
            videoUrl = Abs(p.Video), shareUrl = $"{root}/v/{p.Id}", created = Iso(p.Created), description = p.Description ?? "",
            liked = s.Likes.Any(l => l.PostId == p.Id && l.UserId == me.Id) ? 1 : 0,
            myRepostId = s.Reposts.FirstOrDefault(r => r.PostId == p.Id && r.UserId == me.Id)?.Id ?? 0,
            likes = new { count = s.LikeCount(p.Id), records = None },
            comments = new { count = s.Comments.Count(c => c.PostId == p.Id), records = None },
            reposts = new { count = s.Reposts.Count(r => r.PostId == p.Id), records = None },
            entities = None, tags = None, promoted = 0, explicitContent = 0, verified = 0,
            repost = by == null ? null : new
            {
                username = by.Username, verified = 0, created = Iso(e.Repost.Created), repostId = e.Repost.Id,
                avatarUrl = Abs(by.Avatar), userId = by.Id, user = Brief(by), promoted = 0, postId = p.Id,
            },
        };
    }

    /// <summary>CommentRecord.</summary>
    public object Comment(Comment c)
    {
        var u = s.User(c.UserId);
        return new
        {
            comment = c.Text, username = u.Username, verified = 0, created = Iso(c.Created), modified = Iso(c.Created), locale = "en",
            avatarUrl = Abs(u.Avatar), userId = u.Id, entities = None, location = u.Location ?? "", commentId = c.Id, postId = c.PostId,
            user = Brief(u),
        };
    }

    /// <summary>NotificationsRecord: type 1 follow, 2 like, 3 comment.</summary>
    public object Notification((int Type, long Id, User Actor, Post Post, string Text, DateTime Created) n)
    {
        var a = n.Actor;
        var owner = n.Post == null ? null : s.User(n.Post.UserId);
        var body = n.Type switch
        {
            1 => $"{a.Username} followed you",
            2 => $"{a.Username} liked your post",
            _ => $"{a.Username} commented on your post<:>:{n.Text}",
        };
        var user = new { type = "user", range = new[] { 0, a.Username.Length }, link = $"vine://user/{a.Id}", id = a.Id, title = a.Username };
        object[] entities = n.Post == null ? [user]
            : [user, new { type = "post", range = new[] { body.IndexOf("post"), body.IndexOf("post") + 4 }, link = $"vine://post/{n.Post.Id}", id = n.Post.Id, title = "post" }];
        return new
        {
            notificationId = n.Id, notificationTypeId = n.Type, body, entities, created = Iso(n.Created),
            userId = a.Id, avatarUrl = Abs(a.Avatar), displayUserId = a.Id, displayAvatarUrl = Abs(a.Avatar), verified = 0,
            @private = a.Private ? 1 : 0, postId = n.Post?.Id ?? 0, postAuthorId = owner?.Id ?? 0, postAuthorUsername = owner?.Username,
            thumbnailUrl = owner == null ? null : Abs(owner.Avatar),
        };
    }
}
