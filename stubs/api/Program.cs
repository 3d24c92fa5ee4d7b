// Stand-in for the web service the app talks to (its api and media hosts) and for the Twitter
// xAuth sign-in (POST /oauth/access_token), all on one server, with in-memory state loaded from
// seed.json (Store.cs). Every answer is computed from that state.
// Start: dotnet run --project stubs/api -- --urls http://127.0.0.1:5080 [--seed path/to/seed.json]
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.WebUtilities;

VineService.ServiceHost.Create(args).Run();

namespace VineService
{
    public static class ServiceHost
    {
        static readonly JsonSerializerOptions Out = new()
        {
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };
        static readonly JsonSerializerOptions In = new(JsonSerializerDefaults.Web);
        static readonly byte[] Placeholder = Convert.FromBase64String( // a 1x1 PNG for the seeded avatars
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");

        record Contact(string Name, string PhoneNumber, string Email);

        /// <summary>Builds the service; args as for the command line: --urls URL, --seed PATH.</summary>
        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning).AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
            var app = builder.Build();
            var st = Store.Load(app.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
            var gate = new SemaphoreSlim(1); // one request at a time: the state is plain lists
            app.Use(async (ctx, next) => { await gate.WaitAsync(); try { await next(); } finally { gate.Release(); } });

            string Key(HttpRequest r) => r.Headers["vine-session-id"].ToString();
            View ViewFor(HttpRequest r, User me) => new(st, me, $"{r.Scheme}://{r.Host}");
            IResult Auth(HttpRequest r, Func<User, View, IResult> then) =>
                st.Sessions.TryGetValue(Key(r), out var id) && st.User(id) is { } me ? then(me, ViewFor(r, me))
                : Fail(401, "Your session has ended. Please sign in again.");
            TwitterAccount Twitter(string token, string secret) =>
                token != null && st.TwitterTokens.TryGetValue(token, out var g) && g.Secret == secret
                    ? st.TwitterAccounts.FirstOrDefault(t => t.Id == g.AccountId) : null;

            // Account
            app.MapPost("/users/authenticate", async (HttpRequest r) =>
            {
                var f = await Form(r);
                var u = st.Users.FirstOrDefault(u => Same(u.Email, f.GetValueOrDefault("username")));
                return u == null || u.Password != f.GetValueOrDefault("password")
                    ? Fail(401, "That username or password is incorrect.") : Ok(ViewFor(r, u).Login(u));
            });
            app.MapDelete("/users/authenticate", (HttpRequest r) => Auth(r, (me, v) => { st.Sessions.Remove(Key(r)); return Ok(); }));
            app.MapPost("/users", async (HttpRequest r) =>
            {
                var f = await Form(r);
                string name = f.GetValueOrDefault("username")?.Trim(), email = f.GetValueOrDefault("email")?.Trim();
                string password = f.GetValueOrDefault("password");
                if (string.IsNullOrEmpty(name)) return Fail(400, "Please choose a user name.");
                var u = new User { Username = name, Avatar = "/avatars/default.jpg" };
                if (string.IsNullOrEmpty(email) || !email.Contains('@')) return Fail(400, "Please enter a valid e-mail address.");
                if (string.IsNullOrEmpty(password)) return Fail(400, "Please choose a password.");
                if (st.Users.Any(x => Same(x.Email, email))) return Fail(400, "That e-mail address is already in use.");
                (u.Email, u.Password) = (email, password);
                u.Id = st.NextId();
                st.Users.Add(u);
                return Ok(f.GetValueOrDefault("authenticate") == "true" ? ViewFor(r, u).Login(u) : new { userId = u.Id });
            });
            app.MapPost("/users/authenticate/twitter", async (HttpRequest r) =>
            {
                var f = await Form(r);
                var t = Twitter(f.GetValueOrDefault("twitterOauthToken"), f.GetValueOrDefault("twitterOauthSecret"));
                if (t == null || t.Id.ToString() != f.GetValueOrDefault("twitterId")) return Fail(401, "Those Twitter credentials are not valid.");
                var u = st.Users.FirstOrDefault(x => x.TwitterId == t.Id);
                return u == null ? Fail(401, "No account is linked to that Twitter account.") : Ok(ViewFor(r, u).Login(u));
            });
            app.MapGet("/users/forgotPassword", (HttpRequest r) =>
                st.Users.Any(u => Same(u.Email, r.Query["email"])) ? Ok() : Fail(404, "No account uses that e-mail address."));
            app.MapGet("/users/me", (HttpRequest r) => Auth(r, (me, v) => Ok(v.Profile(me))));
            app.MapGet("/users/profiles/{id:long}", (HttpRequest r, long id) =>
                Auth(r, (me, v) => st.User(id) is { } u ? Ok(v.Profile(u)) : NoUser()));
            app.MapPut("/users/{id:long}", async (HttpRequest r, long id) =>
            {
                var f = await Form(r);
                return Auth(r, (me, v) =>
                {
                    if (me.Id != id) return Fail(403, "You can only change your own profile.");
                    string Field(string k, string old) => f.TryGetValue(k, out var x) ? x : old;
                    var email = Field("email", me.Email)?.Trim();
                    if (email != me.Email && st.Users.Any(u => u != me && Same(u.Email, email))) return Fail(400, "That e-mail address is already in use.");
                    if (string.IsNullOrWhiteSpace(Field("username", me.Username))) return Fail(400, "Please choose a user name.");
                    (me.Email, me.Username) = (email, Field("username", me.Username).Trim());
                    (me.Description, me.Location, me.Phone) = (Field("description", me.Description), Field("location", me.Location), Field("phoneNumber", me.Phone));
                    me.Avatar = Field("avatarUrl", me.Avatar);
                    if (f.TryGetValue("private", out var p)) me.Private = p == "1" || p.Equals("true", StringComparison.OrdinalIgnoreCase);
                    return Ok(v.Profile(me));
                });
            });

            // Timelines
            app.MapGet("/timelines/graph", (HttpRequest r) => Auth(r, (me, v) =>
            {
                var ids = st.Follows.Where(f => f.Follower == me.Id).Select(f => f.Followee).Append(me.Id).ToHashSet();
                return Ok(Page(st.Feed(ids.Contains), r, v.Post));
            }));
            app.MapGet("/timelines/popular", (HttpRequest r) => Auth(r, (me, v) => Ok(Page(st.ByLikes(st.Posts), r, v.Post))));
            app.MapGet("/timelines/tags/{tag}", (HttpRequest r, string tag) => Auth(r, (me, v) =>
                Ok(Page(st.Posts.Where(p => p.Tags.Contains(tag.TrimStart('#'), StringComparer.OrdinalIgnoreCase))
                    .OrderByDescending(p => p.Created).Select(p => new Entry(p, null)), r, v.Post))));
            app.MapGet("/timelines/channels/{id:int}/popular", (HttpRequest r, int id) =>
                Auth(r, (me, v) => Ok(Page(st.ByLikes(st.Posts.Where(p => p.Channel == id)), r, v.Post))));
            app.MapGet("/timelines/users/{id:long}", (HttpRequest r, long id) =>
                Auth(r, (me, v) => st.User(id) == null ? NoUser() : Ok(Page(st.Feed(u => u == id), r, v.Post))));
            app.MapGet("/timelines/posts/{id:long}", (HttpRequest r, long id) =>
                Auth(r, (me, v) => st.Post(id) is { } p ? Ok(Page([new Entry(p, null)], r, v.Post)) : NoPost()));

            // Posts
            app.MapGet("/posts/{id:long}/comments", (HttpRequest r, long id) => Auth(r, (me, v) => st.Post(id) == null ? NoPost()
                : Ok(Page(st.Comments.Where(c => c.PostId == id).OrderByDescending(c => c.Created).ThenByDescending(c => c.Id), r, v.Comment))));
            app.MapPost("/posts/{id:long}/comments", async (HttpRequest r, long id) =>
            {
                var f = await Form(r);
                return Auth(r, (me, v) =>
                {
                    var text = f.GetValueOrDefault("comment")?.Trim();
                    if (st.Post(id) == null) return NoPost();
                    if (string.IsNullOrEmpty(text)) return Fail(400, "Please write a comment.");
                    var c = new Comment { Id = st.NextId(), UserId = me.Id, PostId = id, Text = text, Created = DateTime.UtcNow };
                    st.Comments.Add(c);
                    return Ok(v.Comment(c));
                });
            });
            app.MapPost("/posts/{id:long}/likes", (HttpRequest r, long id) => Auth(r, (me, v) =>
            {
                if (st.Post(id) == null) return NoPost();
                var like = st.Likes.FirstOrDefault(l => l.PostId == id && l.UserId == me.Id);
                if (like == null) st.Likes.Add(like = new Act { Id = st.NextId(), UserId = me.Id, PostId = id, Created = DateTime.UtcNow });
                return Ok(new { likeId = like.Id, postId = id });
            }));
            app.MapDelete("/posts/{id:long}/likes", (HttpRequest r, long id) => Auth(r, (me, v) =>
            {
                if (st.Post(id) == null) return NoPost();
                st.Likes.RemoveAll(l => l.PostId == id && l.UserId == me.Id);
                return Ok();
            }));
            app.MapPost("/posts/{id:long}/repost", (HttpRequest r, long id) => Auth(r, (me, v) =>
            {
                if (st.Post(id) == null) return NoPost();
                var rp = st.Reposts.FirstOrDefault(x => x.PostId == id && x.UserId == me.Id);
                if (rp == null) st.Reposts.Add(rp = new Act { Id = st.NextId(), UserId = me.Id, PostId = id, Created = DateTime.UtcNow });
                return Ok(new { repostId = rp.Id, postId = id, created = View.Iso(rp.Created) });
            }));
            app.MapDelete("/posts/{id:long}/repost/{repostId:long}", (HttpRequest r, long id, long repostId) => Auth(r, (me, v) =>
                st.Reposts.RemoveAll(x => x.Id == repostId && x.PostId == id && x.UserId == me.Id) > 0 ? Ok() : Fail(404, "That revine was not found.")));
            app.MapDelete("/posts/{id:long}", (HttpRequest r, long id) => Auth(r, (me, v) =>
            {
                if (st.Post(id) is not { } p) return NoPost();
                if (p.UserId != me.Id) return Fail(403, "You can only delete your own posts.");
                st.RemovePost(p);
                return Ok();
            }));

            // People
            app.MapPost("/users/{id:long}/followers", (HttpRequest r, long id) => Auth(r, (me, v) =>
            {
                if (st.User(id) == null) return NoUser();
                if (id == me.Id) return Fail(400, "You cannot follow yourself.");
                if (!st.IsFollowing(me.Id, id)) st.Follows.Add(new Follow { Id = st.NextId(), Follower = me.Id, Followee = id, Created = DateTime.UtcNow });
                return Ok();
            }));
            app.MapDelete("/users/{id:long}/followers", (HttpRequest r, long id) => Auth(r, (me, v) =>
            {
                if (st.User(id) == null) return NoUser();
                st.Follows.RemoveAll(f => f.Follower == me.Id && f.Followee == id);
                return Ok();
            }));
            app.MapGet("/users/{id:long}/followers", (HttpRequest r, long id) => Auth(r, (me, v) => st.User(id) == null ? NoUser()
                : Ok(Page(st.Follows.Where(f => f.Followee == id).OrderByDescending(f => f.Created).Select(f => st.User(f.Follower)), r, v.Person))));
            app.MapGet("/users/{id:long}/following", (HttpRequest r, long id) => Auth(r, (me, v) => st.User(id) == null ? NoUser()
                : Ok(Page(st.Follows.Where(f => f.Follower == id).OrderByDescending(f => f.Created).Select(f => st.User(f.Followee)), r, v.Person))));
            app.MapGet("/users/search/{q}", (HttpRequest r, string q) => Auth(r, (me, v) =>
                Ok(Page(st.Users.Where(u => u.Username.Contains(q.Trim().TrimStart('#'), StringComparison.OrdinalIgnoreCase)).OrderBy(u => u.Username), r, v.Person))));
            app.MapGet("/tags/search/{q}", (HttpRequest r, string q) => Auth(r, (me, v) =>
                Ok(Page(st.Posts.SelectMany(p => p.Tags).Select(t => t.ToLowerInvariant()).Distinct().Order()
                    .Where(t => t.Contains(q.Trim().TrimStart('#'), StringComparison.OrdinalIgnoreCase)), r, t => new { tagId = st.TagId(t), tag = t }))));
            app.MapPut("/users/{id:long}/following/suggested/contacts", async (HttpRequest r, long id) =>
            {
                var f = await Form(r);
                return Auth(r, (me, v) =>
                {
                    if (me.Id != id) return Fail(403, "You can only look up your own contacts.");
                    List<Contact> book;
                    try { book = JsonSerializer.Deserialize<List<Contact>>(f.GetValueOrDefault("addressBook") ?? "[]", In) ?? []; }
                    catch (JsonException) { return Fail(400, "The address book is not a JSON list of contacts."); }
                    return Ok(st.Users.Where(u => u.Id != me.Id && book.Any(c =>
                        Same(c.Name, u.Username) || Same(c.Email, u.Email) || SamePhone(c.PhoneNumber, u.Phone)))
                        .Select(v.Person).ToList());
                });
            });
            app.MapPut("/users/{id:long}/following/suggested/twitter", async (HttpRequest r, long id) =>
            {
                var f = await Form(r);
                return Auth(r, (me, v) =>
                {
                    if (me.Id != id) return Fail(403, "You can only look up your own Twitter friends.");
                    var t = Twitter(f.GetValueOrDefault("twitterOauthToken"), f.GetValueOrDefault("twitterOauthSecret"));
                    if (t == null) return Fail(401, "Those Twitter credentials are not valid.");
                    var friends = st.TwitterAccounts.Where(a => t.Friends.Contains(a.ScreenName, StringComparer.OrdinalIgnoreCase)).Select(a => a.Id).ToHashSet();
                    return Ok(st.Users.Where(u => u.Id != me.Id && friends.Contains(u.TwitterId)).Select(v.Person).ToList());
                });
            });

            // Notifications
            app.MapGet("/users/{id:long}/notifications", (HttpRequest r, long id) => Auth(r, (me, v) =>
            {
                if (me.Id != id) return Fail(403, "You can only read your own notifications.");
                var page = Page(st.Notifications(id), r, v.Notification);
                st.NotificationsSeen[id] = DateTime.UtcNow;
                return Ok(page);
            }));
            app.MapGet("/users/{id:long}/pendingNotificationsCount", (HttpRequest r, long id) => Auth(r, (me, v) => me.Id != id
                ? Fail(403, "You can only read your own notifications.")
                : Ok(st.Notifications(id).Count(n => n.Created > st.NotificationsSeen.GetValueOrDefault(id)))));

            // Media
            app.MapPut("/upload/avatars/{name}", async (HttpRequest r, string name) =>
            {
                var body = new MemoryStream();
                await r.Body.CopyToAsync(body);
                return Auth(r, (me, v) =>
                {
                    if (body.Length == 0) return Fail(400, "The upload is empty.");
                    var key = $"{me.Id}-{st.NextId()}-{name}";
                    st.Avatars[key] = (body.ToArray(), r.ContentType ?? "image/jpeg");
                    r.HttpContext.Response.Headers["X-Upload-Key"] = v.Abs("/avatars/" + Uri.EscapeDataString(key));
                    return Ok();
                });
            });
            app.MapGet("/avatars/{name}", (string name) =>
                st.Avatars.TryGetValue(name, out var a) ? Results.Bytes(a.Bytes, a.Type)
                : st.Users.Any(u => u.Avatar == "/avatars/" + name) ? Results.Bytes(Placeholder, "image/png")
                : Fail(404, "That picture was not found."));
            app.MapGet("/videos/{name}", (string name) => st.Posts.FirstOrDefault(p => p.Video == "/videos/" + name) is { } p
                ? Results.Bytes(Video(p.Id), "video/mp4") : Fail(404, "That video was not found."));

            // Twitter xAuth sign-in. The consumer secret is not known here, so the signature is only required, not checked.
            app.MapPost("/oauth/access_token", async (HttpRequest r) =>
            {
                var f = await Form(r);
                string auth = r.Headers.Authorization;
                string[] oauth = ["oauth_consumer_key", "oauth_nonce", "oauth_signature", "oauth_signature_method", "oauth_timestamp", "oauth_version"];
                var t = st.TwitterAccounts.FirstOrDefault(a => Same(a.ScreenName, f.GetValueOrDefault("x_auth_username")?.TrimStart('@')));
                // Only the presence of each oauth_ parameter name in the Authorization header is
                // tested, so any consumer key and any timestamp pass here, whereas Twitter rejects
                // an unknown consumer key or a timestamp far from its own clock.
                if (auth?.StartsWith("OAuth ") != true || oauth.Any(p => !auth.Contains(p + "=")) || f.GetValueOrDefault("x_auth_mode") != "client_auth"
                    || t == null || t.Password != f.GetValueOrDefault("x_auth_password"))
                    return Results.Json(new { errors = new[] { new { code = 32, message = "Could not authenticate you." } } }, statusCode: 401);
                var (token, secret) = ($"{t.Id}-{Store.NewKey()}", Store.NewKey());
                st.TwitterTokens[token] = new(t.Id, secret);
                return Results.Text($"oauth_token={token}&oauth_token_secret={secret}&user_id={t.Id}&screen_name={t.ScreenName}", "text/plain");
            });
            return app;
        }

        static IResult Ok(object data = null) => Results.Json(new { code = "", success = true, error = "", data }, Out);
        static IResult Fail(int status, string error) => Results.Json(new { code = "", success = false, error }, Out, statusCode: status);
        static IResult NoUser() => Fail(404, "That user was not found.");
        static IResult NoPost() => Fail(404, "That post was not found.");
        static bool Same(string a, string b) => !string.IsNullOrWhiteSpace(a) && string.Equals(a.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);
        static string Digits(string s) => new((s ?? "").Where(char.IsDigit).ToArray());
        static bool SamePhone(string a, string b) => // "(303) 555-0105" is "+1 303 555 0105"
            (Digits(a), Digits(b)) is var (x, y) && x.Length >= 7 && y.Length >= 7 && (x.EndsWith(y) || y.EndsWith(x));
        static byte[] Video(long postId) => System.Text.Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat($"stand-in video of post {postId}\n", 16)));

        /// <summary>Form fields from a url-encoded body (with or without a charset, whatever the Content-Type says) or a multipart one.</summary>
        static async Task<Dictionary<string, string>> Form(HttpRequest r)
        {
            if (r.ContentType?.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) == true)
                return (await r.ReadFormAsync()).ToDictionary(f => f.Key, f => f.Value.ToString());
            return QueryHelpers.ParseQuery(await new StreamReader(r.Body).ReadToEndAsync()).ToDictionary(f => f.Key, f => f.Value.ToString());
        }

        /// <summary>One page (?page= 1-based, ?size=; no size means everything) in the app's paged shape.</summary>
        static object Page<T>(IEnumerable<T> all, HttpRequest r, Func<T, object> map)
        {
            var list = all.ToList();
            int page = int.TryParse(r.Query["page"], out var p) && p > 0 ? p : 1;
            int size = int.TryParse(r.Query["size"], out var z) && z > 0 ? z : Math.Max(list.Count, 1);
            var records = list.Skip((int)Math.Min((page - 1L) * size, list.Count)).Take(size).Select(map).ToList();
            return new
            {
                count = list.Count, records, size, anchor = 0, anchorStr = "",
                nextPage = (long)page * size < list.Count ? page + 1 : (int?)null, previousPage = page > 1 ? page - 1 : (int?)null,
            };
        }
    }
}
