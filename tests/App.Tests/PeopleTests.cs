/*
 * Drives a scripted app runner against a local service to check the people screens: author pages,
 * following and pinning, search, follower lists, notifications, the own profile, friend finding,
 * settings and the rate reminder. Every test creates and disposes its own Service and AppRun. Each
 * test sends text commands through Do and reads the rendered screen as text through Show. It then
 * checks the result in that text, through a separate HttpClient signed in to the service, or in
 * files the app writes under its AppData folder. The helpers turn list text into tap targets, read
 * the settings JSON and open the app bar before a tap.
 */
namespace App.Tests;

/// <summary>People jobs P1-P14 (issue 7) and the rules they rest on.</summary>
public class PeopleTests
{
    /// <summary>
    /// The password is the part of the email before '@' with "123" appended, so a local part such
    /// as alice gives alice123. The seeded accounts must follow that pattern. appData is passed to
    /// AppRun unchanged, so a prepared folder can be reused.
    /// </summary>
    static AppRun Start(Service service, string email = "alice@example.com", string appData = null)
    {
        var app = new AppRun(service, appData);
        app.SignIn(email, email.Split('@')[0] + "123");
        return app;
    }

    /// <summary>The item of a list on the screen whose lines contain the text, as a target ("lstX[3]").</summary>
    static string Item(string screen, string list, string text)
    {
        // Cuts the screen at the first "#list" that ends on a word boundary and skips that header
        // line. Each following line that starts with "[" sets the current index, and the first
        // later line containing the text returns list plus that index. Lines before the first
        // index are ignored. For example, lines "[0]", "A", "[1]", "B" searched for B give
        // "lstX[1]".
        string index = null;
        foreach (var line in screen.Substring(System.Text.RegularExpressions.Regex.Match(screen, "#" + list + @"\b").Index).Split('\n').Skip(1))
        {
            var t = line.Trim();
            if (t.StartsWith("[")) index = t.Substring(0, t.IndexOf(']') + 1);
            else if (index != null && t.Contains(text)) return list + index;
        }
        // The whole screen goes into the message, so a failing lookup shows what was rendered.
        throw new Exception(text + " is not in " + list + ":\n" + screen);
    }

    /// <summary>
    /// Uses the first timeline item whose lines contain the name, so the author must have a post in
    /// the home timeline.
    /// </summary>
    static void OpenAuthor(AppRun app, string name) => app.Do("tap " + Item(app.Show(), "lstTimeLine", name) + "/Authorname_Click");

    /// <summary>
    /// Reads the records of the following list of the given user id and keeps each record's userId.
    /// Assertions therefore compare ids, not names.
    /// </summary>
    static long[] Following(HttpClient http, long id) =>
        Service.Get(http, $"users/{id}/following").GetProperty("records").EnumerateArray().Select(r => r.GetProperty("userId").GetInt64()).ToArray();

    /// <summary>
    /// Each key in local.json maps to an object whose "value" holds a string, the shape
    /// RemindedEightDaysAgo writes. A missing key yields null, while a missing file makes
    /// ReadAllText throw.
    /// </summary>
    static string Setting(AppRun app, string key) =>
        System.Text.Json.JsonDocument.Parse(File.ReadAllText(Path.Combine(app.AppData, "Settings", "local.json"))).RootElement
            .TryGetProperty(key, out var v) ? v.GetProperty("value").GetString() : null;

    /// <summary>
    /// The app bar must be opened before its buttons can be tapped under FullViewAppBar. The tap's
    /// output is returned so callers can check messages such as the one from the search button.
    /// </summary>
    static string AppBar(AppRun app, string button)
    {
        app.Do("appbar");
        return app.Do("tap FullViewAppBar/" + button);
    }

    /// <summary>A data folder whose settings say the rate reminder started eight days ago.</summary>
    static string RemindedEightDaysAgo()
    {
        // Each call creates a new temporary folder, so runs do not share settings.
        var appData = Directory.CreateTempSubdirectory("vine-").FullName;
        Directory.CreateDirectory(Path.Combine(appData, "Settings"));
        // Only REMINDDATE is written. The "s" format gives a sortable local timestamp without a
        // zone, set to eight days before now.
        File.WriteAllText(Path.Combine(appData, "Settings", "local.json"),
            "{\"REMINDDATE\":{\"type\":\"String\",\"value\":\"" + DateTime.Now.AddDays(-8).ToString("s") + "\"}}");
        return appData;
    }

    [Fact]
    public async Task P1_AuthorNameOpensTheAuthorPage_AnAuthorWithoutPostsShowsAnEmptyList()
    {
        await using var service = new Service();
        // Opens the first author from the timeline. That author's feed must contain an item "[1]"
        // at or after the #lstFeedF marker, meaning at least two posts.
        using var app = Start(service);
        OpenAuthor(app, "Bob Baker");
        var screen = app.Show();
        Assert.Contains("TextBlock #txtName \"Bob Baker\"", screen);
        Assert.Contains("Border #ImgProfilePic src=" + service.Url + "avatars/bob.jpg", screen);
        Assert.Contains("TextBlock \"Skater. Cook. Sometimes both.\"", screen);
        Assert.Contains("[1]", screen.Substring(screen.IndexOf("#lstFeedF")));
        // The second author is reached through search, and the first search result is tapped, so
        // the term must put that user at index 0.
        app.Do("search frank");
        app.Do("tap lstAuthorF[0]/UserGrid_Tapped");
        screen = app.Show();
        Assert.Contains("TextBlock #txtName \"Frank Fox\"", screen);
        // No "[0]" after the feed marker means the feed rendered no items at all.
        Assert.DoesNotContain("[0]", screen.Substring(screen.IndexOf("#lstFeedF")));
    }

    [Fact]
    public async Task P2_FollowAndUnfollowSwapTheButtonsAndChangeTheServiceList()
    {
        await using var service = new Service();
        // A second client signed in as the same account reads the service's list directly,
        // independent of the app's screen.
        using var alice = service.As("alice@example.com", "alice123");
        using var app = Start(service);
        OpenAuthor(app, "Bob Baker");
        // The author starts out followed, so the first tap is unfollow. Both the button swap and
        // the removal of 1002 from user 1001's following list are checked, then the reverse.
        app.Do("tap btnUnFollowUser");
        Assert.Contains("Grid #btnFollowUser", app.Show());
        Assert.DoesNotContain(1002, Following(alice, 1001));
        app.Do("tap btnFollowUser");
        Assert.Contains("Grid #btnUnFollowUser", app.Show());
        Assert.Contains(1002, Following(alice, 1001));
    }

    [Fact]
    public async Task P3_PinAndUnpinRecordAndRemoveTheTileAndThePinnedUser()
    {
        await using var service = new Service();
        using var app = Start(service);
        OpenAuthor(app, "Bob Baker");
        // The tap's output reports the pin as "IGA-" plus the user id.
        Assert.Contains("pin: IGA-1002", app.Do("tap btnPinF"));
        // Back returns to the timeline so a second author can be opened.
        app.Do("back");
        OpenAuthor(app, "Dave Diaz");
        Assert.Contains("pin: IGA-1004", app.Do("tap btnPinF"));
        Assert.Contains("Button #btnUnpinF", app.Show());
        // Pinning and unpinning 1004 must remove only its own entries. Both the pinned-user XML
        // and the tile file must keep 1002 and drop 1004.
        Assert.Contains("unpin: IGA-1004", app.Do("tap btnUnpinF"));
        Assert.Contains("Button #btnPinF", app.Show());
        var pinned = File.ReadAllText(Path.Combine(app.AppData, "LocalState", "PinnedUserFinal.xml"));
        Assert.Contains("<userId>1002</userId>", pinned);
        Assert.DoesNotContain("<userId>1004</userId>", pinned);
        var tiles = File.ReadAllText(Path.Combine(app.AppData, "secondarytiles.json"));
        Assert.Contains("IGA-1002", tiles);
        Assert.DoesNotContain("IGA-1004", tiles);
    }

    [Fact]
    public async Task P4_SearchListsUsersAndTagsAndOpensThem_NoMatchShowsTheEmptyPanels()
    {
        await using var service = new Service();
        using var app = Start(service);
        // A term with no match must show the empty text on the users panel and, after btnTags
        // switches panels, on the tags panel too.
        app.Do("search zzz");
        var screen = app.Show();
        Assert.Contains("TextBlock \"No users found\"", screen);
        app.Do("tap btnTags");
        Assert.Contains("TextBlock \"No tags found\"", app.Show());
        app.Do("search #a");
        screen = app.Show();
        // The displayed term drops the leading '#' and is wrapped in quotes.
        Assert.Contains("TextBlock #txtSearchTermF \"\"a\"\"", screen);
        Assert.Contains("TextBlock \"#cats\"", screen);
        app.Do("tap " + Item(screen, "lstTagF", "#cats") + "/TagGrid_Tapped");
        screen = app.Show();
        Assert.Contains("TagPage", screen);
        Assert.Contains("TextBlock #txtLocationName \"#cats\"", screen);
        // The tag page's feed must list at least one item.
        Assert.Contains("[0]", screen.Substring(screen.IndexOf("#lstFeedF")));
        app.Do("back");
        // Back returns to the same results, and btnUsers switches to the user matches of the same
        // search.
        app.Do("tap btnUsers");
        screen = app.Show();
        Assert.Contains("TextBlock \"Carol Chen\"", screen);
        Assert.Contains("TextBlock \"Dave Diaz\"", screen);
        app.Do("tap " + Item(screen, "lstAuthorF", "Dave Diaz") + "/UserGrid_Tapped");
        Assert.Contains("TextBlock #txtName \"Dave Diaz\"", app.Show());
    }

    [Fact]
    public async Task P5_FollowersAndFollowingListTheSignedInUsersPeople_TapOpensTheAuthor()
    {
        await using var service = new Service();
        // The scoped using disposes this first app before the second app signs in on the same
        // service. This user's following list must be empty while the followers list is not.
        using (var frank = Start(service, "frank@example.com"))
        {
            frank.Do("tap btnFollowing");
            var lists = frank.Show();
            Assert.DoesNotContain("[0]", lists.Substring(lists.IndexOf("#lstFollowing")));
            frank.Do("tap btnFollowers");
            Assert.Contains("TextBlock \"Dave Diaz\"", frank.Show());
        }
        using var app = Start(service);
        app.Do("tap btnFollowing");
        var screen = app.Show();
        // Every one of the four names must appear in the following list.
        foreach (var name in new[] { "Bob Baker", "Carol Chen", "Dave Diaz", "Erin Evans" }) Assert.Contains("TextBlock \"" + name + "\"", screen);
        app.Do("tap btnFollowers");
        screen = app.Show();
        app.Do("tap " + Item(screen, "lstFollowers", "Carol Chen") + "/UserGrid_Tapped");
        screen = app.Show();
        // Tapping a follower must leave the following page and open that author.
        Assert.DoesNotContain("FollowingPage", screen);
        Assert.Contains("TextBlock #txtName \"Carol Chen\"", screen);
    }

    [Fact]
    public async Task P6_NotificationsOpenTheUserOrThePost_NoneShowsTheNotice()
    {
        await using var service = new Service();
        using var http = new HttpClient { BaseAddress = new Uri(service.Url) };
        // Creates a fresh account directly through the service's users endpoint, so it starts with
        // no notifications.
        Service.Data(http.PostAsync("users", new FormUrlEncodedContent(new Dictionary<string, string>
            { ["email"] = "zoe@example.com", ["password"] = "zoe123", ["username"] = "Zoe Zed", ["authenticate"] = "true" })).Result);
        using (var zoe = Start(service, "zoe@example.com"))
        {
            zoe.Do("tap btnNotifications");
            Assert.Contains("TextBlock #txtNoNotifications \"You have no notifications.\"", zoe.Show());
        }
        using var app = Start(service);
        app.Do("tap btnNotifications");
        var screen = app.Show();
        // A follow notice is tapped on its user text and must open that author page.
        app.Do("tap " + Item(screen, "lstNews", "Bob Baker is now following you!") + "/txtNotifyUser_Tapped");
        screen = app.Show();
        Assert.DoesNotContain("NotificationsPage", screen);
        Assert.Contains("TextBlock #txtName \"Bob Baker\"", screen);
        app.Do("back");
        // Notifications are reopened from the author page before the second tap.
        app.Do("tap btnNotifications");
        // A post notice is tapped on its panel and opens the post in a popup, where liking swaps
        // the button to dislike.
        app.Do("tap " + Item(app.Show(), "lstNews", "The laser wins") + "/StackPanel_Tapped");
        screen = app.Show();
        Assert.Contains("Popup #DisplayPopup", screen);
        Assert.Contains("TextBlock \"The laser wins\"", screen);
        app.Do("tap btnLike");
        Assert.Contains("#btnDislike", app.Show());
    }

    [Fact]
    public async Task P7_OwnProfileShowsOwnInfoAndPosts_PrivateAndPublicKeepTheProfile()
    {
        await using var service = new Service();
        using var alice = service.As("alice@example.com", "alice123");
        using var app = Start(service);
        AppBar(app, "btnProfile");
        var screen = app.Show();
        Assert.Contains("TextBlock #txtName \"Alice Archer\"", screen);
        Assert.Contains("TextBox #textDescription \"Loops about cats and the city.\"", screen);
        Assert.Contains("TextBox #textEmail \"alice@example.com\"", screen);
        Assert.Contains("TextBox #textPhoneNumber \"+1 206 555 0101\"", screen);
        // The own feed must hold at least two posts.
        Assert.Contains("[1]", screen.Substring(screen.IndexOf("#lstFeedF")));
        // Making the profile private must change only the private flag. The service copy is
        // checked for the description and phone as well, and making it public again sets the flag
        // to 0 and keeps the description.
        app.Do("tap btnMakePrivate");
        Assert.Contains("GridViewItem #btnMakePublic", app.Show());
        var me = Service.Get(alice, "users/me");
        Assert.Equal(1, me.GetProperty("private").GetInt32());
        Assert.Equal("Loops about cats and the city.", me.GetProperty("description").GetString());
        Assert.Equal("+1 206 555 0101", me.GetProperty("phoneNumber").GetString());
        app.Do("tap btnMakePublic");
        Assert.Contains("GridViewItem #btnMakePrivate", app.Show());
        me = Service.Get(alice, "users/me");
        Assert.Equal(0, me.GetProperty("private").GetInt32());
        Assert.Equal("Loops about cats and the city.", me.GetProperty("description").GetString());
    }

    [Fact]
    public async Task P8_ChangeAvatarUploadsThePictureAndShowsIt_NoPickedFileOpensNoDialog()
    {
        await using var service = new Service();
        using var alice = service.As("alice@example.com", "alice123");
        using var app = Start(service);
        AppBar(app, "btnProfile");
        app.Do("tap btnChangePicture");
        // Before any file is picked, tapping the button must not open the confirm dialog.
        Assert.DoesNotContain("ConfirmPictureDialog", app.Show());
        var picture = Path.Combine(app.AppData, "me.jpg");
        // A small file with fixed bytes is written in the app data folder, and its path is handed
        // to the pick command.
        File.WriteAllBytes(picture, new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3 });
        app.Do("pick " + picture);
        app.Do("tap btnChangePicture");
        Assert.Contains("CustomDialog #ConfirmPictureDialog", app.Show());
        // After confirming, the service's avatar URL must contain "/avatars/1001-". The screen
        // must show an Image with that URL, and downloading it must return exactly the written
        // bytes.
        app.Do("tap btnChangePictureFinal");
        var screen = app.Show();
        Assert.DoesNotContain("ConfirmPictureDialog", screen);
        var avatar = Service.Get(alice, "users/me").GetProperty("avatarUrl").GetString();
        Assert.Contains("/avatars/1001-", avatar);
        Assert.Contains("Image src=" + avatar, screen);
        Assert.Equal(File.ReadAllBytes(picture), alice.GetByteArrayAsync(avatar).Result);
    }

    [Fact]
    public async Task P9_EditedDescriptionPhoneAndEmailReachTheServiceWhenTheFieldIsLeft()
    {
        await using var service = new Service();
        using var app = Start(service);
        AppBar(app, "btnProfile");
        // The '&' and '%' characters check that the text reaches the service unchanged and is
        // escaped as &amp; in the local user XML.
        app.Do("type textDescription Cats & dogs = 100%");
        app.Do("type textPhoneNumber +1 555 0199");
        app.Do("type textEmail alice2@example.com");
        // Tapping the name moves focus out of the edited fields, and that is the step the test
        // name ties to sending the edits.
        app.Do("tap txtName");
        // Signing in with the new email and the old password only works if the email change
        // reached the service.
        using var alice = service.As("alice2@example.com", "alice123");
        var me = Service.Get(alice, "users/me");
        Assert.Equal("Cats & dogs = 100%", me.GetProperty("description").GetString());
        Assert.Equal("+1 555 0199", me.GetProperty("phoneNumber").GetString());
        var user = File.ReadAllText(Path.Combine(app.AppData, "LocalState", "AuthUserFinal2.xml"));
        Assert.Contains("<email>alice2@example.com</email>", user);
        Assert.Contains("Cats &amp; dogs = 100%</description>", user);
    }

    [Fact]
    public async Task P9_AnEmailInUseIsRefusedAndNotKept()
    {
        await using var service = new Service();
        using var alice = service.As("alice@example.com", "alice123");
        using var app = Start(service);
        AppBar(app, "btnProfile");
        // This email already belongs to another seeded account. After leaving the field, both the
        // service and the local user file must still hold the old email.
        app.Do("type textEmail bob@example.com");
        app.Do("tap txtName");
        Assert.Equal("alice@example.com", Service.Get(alice, "users/me").GetProperty("email").GetString());
        Assert.Contains("<email>alice@example.com</email>", File.ReadAllText(Path.Combine(app.AppData, "LocalState", "AuthUserFinal2.xml")));
    }

    [Fact]
    public async Task P10_FindFriendsListsContactAndTwitterMatches_TapFollows_MailInviteLaunches()
    {
        await using var service = new Service();
        using var alice = service.As("alice@example.com", "alice123");
        // AppRun is built without Start so that contacts.json exists before any sign-in. The
        // sign-in then goes through the Twitter buttons instead.
        using var app = new AppRun(service);
        File.WriteAllText(Path.Combine(app.AppData, "contacts.json"),
            """[{"name":"Frank Fox","email":"","phone":""},{"name":"Carol Chen","email":"","phone":""},{"name":"Nobody","email":"no@example.com","phone":""},{"name":"E.","email":"erin@example.com","phone":""}]""");
        app.Do("tap btnTwitter");
        app.Do("type txtTwitterUser alice_tw");
        app.Do("type txtTwitterPassword tweet123");
        app.Do("tap btnTwitterSignIn");
        app.Do("wait 1200");
        AppBar(app, "btnFindFriends");
        app.Do("tap spContacts");
        app.Do("answer 2");
        var screen = app.Show();
        // Three contacts must be listed and the one whose email matches nobody must not be. The
        // contact stored only with an initial appears under the service's name.
        Assert.Contains("TextBlock \"Frank Fox\"", screen);
        Assert.Contains("TextBlock \"Carol Chen\"", screen);
        Assert.Contains("TextBlock \"Erin", screen);
        Assert.DoesNotContain("Nobody", screen);
        Assert.Contains("TopicPlus", screen);
        // Tapping an unfollowed contact follows user 1006. After that, no listed entry shows the
        // TopicPlus marker.
        app.Do("tap " + Item(screen, "lstContacts", "Frank Fox") + "/ContactUserGrid_Tapped");
        Assert.Contains(1006, Following(alice, 1001));
        Assert.DoesNotContain("TopicPlus", app.Show());
        app.Do("tap btnBackF");
        // The Twitter list is opened twice with a back in between. Assert.Single then checks that
        // reopening does not duplicate entries.
        app.Do("tap spTwitter");
        app.Do("tap btnBackF");
        app.Do("tap spTwitter");
        screen = app.Show();
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(screen, "TextBlock \"Bob Baker\""));
        Assert.Contains("TextBlock \"Dave Diaz\"", screen);
        // This user is already followed by 1001, so the tap unfollows 1002.
        app.Do("tap " + Item(screen, "lstTwitter", "Bob Baker") + "/UserGrid_Tapped");
        Assert.DoesNotContain(1002, Following(alice, 1001));
        app.Do("tap btnBackF");
        // The mail option launches a mailto link whose body ends with an encoded line break and a
        // link to user 1001.
        Assert.Contains("launch: mailto:?subject=Follow me on Vine&body=Follow me on Vine: %0d%0avine://user/1001", app.Do("tap spMail"));
    }

    [Fact]
    public async Task P10_NoContactMatchKeepsTheOptions_TwitterNeedsATwitterSignIn()
    {
        await using var service = new Service();
        using var app = new AppRun(service);
        File.WriteAllText(Path.Combine(app.AppData, "contacts.json"), """[{"name":"Nobody","email":"no@example.com","phone":""}]""");
        // A plain email sign-in is used, so the Twitter option must show its sign-in notice.
        app.SignIn("frank@example.com", "frank123");
        AppBar(app, "btnFindFriends");
        app.Do("tap spContacts");
        app.Do("answer 2");
        var screen = app.Show();
        // With no contact match, the options stay visible and no contact list is built.
        Assert.Contains("StackPanel #OptionsGrid", screen);
        Assert.DoesNotContain("lstContacts", screen);
        app.Do("tap spTwitter");
        Assert.Contains("You need to be signed into Vine using Twitter to use this feature.", app.Show());
    }

    [Fact]
    public async Task P11_VideoLoopToggleIsSavedAndReachesThePlayer()
    {
        await using var service = new Service();
        using var app = Start(service);
        app.Do("settings");
        app.Do("answer 1");
        // The loop switch starts on.
        Assert.Contains("ToggleSwitch #tglVideoLoop \"Loop videos\" [on]", app.Show());
        app.Do("toggle tglVideoLoop");
        // The setting is written as soon as the switch is toggled, before the pane is dismissed.
        Assert.Equal("NO", Setting(app, "ISVIDEOLOOP"));
        app.Do("dismiss");
        app.Do("select lstTimeLine 0");
        // Opening the first timeline item shows the player line. Without looping, it lacks the
        // "looping" flag.
        var player = app.Show().Split('\n').First(l => l.Contains("#SMFPlay"));
        Assert.DoesNotContain("looping", player);
        app.Do("dismiss");
        app.Do("settings");
        app.Do("answer 1");
        // Reopening the settings must show the saved state. Toggling back restores both the flag
        // on the player and "YES" in the file.
        Assert.Contains("#tglVideoLoop \"Loop videos\" [off]", app.Show());
        app.Do("toggle tglVideoLoop");
        app.Do("dismiss");
        app.Do("select lstTimeLine 0");
        Assert.Contains("looping", app.Show().Split('\n').First(l => l.Contains("#SMFPlay")));
        Assert.Equal("YES", Setting(app, "ISVIDEOLOOP"));
    }

    [Fact]
    public async Task P12_PrivacyPolicyOpensItsPaneAndLaunchesTheLink()
    {
        await using var service = new Service();
        using var app = Start(service);
        app.Do("settings");
        app.Do("answer 2");
        Assert.Contains("PrivacyPolicy", app.Show());
        // The link tap's output carries the launch line, not a page change.
        Assert.Contains("launch: http://policy.example/privacy.html", app.Do("tap HyperlinkButton_Click"));
        app.Do("tap btnBack");
        var screen = app.Show();
        Assert.DoesNotContain("PrivacyPolicy", screen);
        // Back leaves the policy pane and returns to the numbered settings list.
        Assert.Contains("(2) Privacy policy", screen);
    }

    [Fact]
    public async Task P13_RateReminderAfterSevenDaysStoresTheAnswer_NotAgainAfterRating()
    {
        await using var service = new Service();
        var appData = RemindedEightDaysAgo();
        // The folder is prepared before the first run, so the reminder dialog shows at start.
        using (var app = Start(service, appData: appData))
        {
            Assert.Contains("Dialog \"Rate PrimeVine\"", app.Show());
            // Answer 3 launches the store review link and stores RATEREMIND as "NO".
            Assert.Contains("launch: ms-windows-store:REVIEW?PFN=YOUR_PACKAGE_FAMILY_NAME", app.Do("answer 3"));
            Assert.Equal("NO", Setting(app, "RATEREMIND"));
            // Quit ends this run before a second AppRun opens the same data folder.
            app.Quit();
        }
        // The second run starts on the same folder without a new sign-in. It must reach Home with
        // no reminder.
        using var again = new AppRun(service, appData);
        again.Do("wait 1200");
        var screen = again.Show();
        Assert.Contains("Home", screen);
        Assert.DoesNotContain("Rate PrimeVine", screen);
    }

    [Fact]
    public async Task P13_MaybeLaterRestartsTheSevenDays()
    {
        await using var service = new Service();
        var appData = RemindedEightDaysAgo();
        using var app = Start(service, appData: appData);
        // Answer 2 keeps RATEREMIND at "YES" and rewrites REMINDDATE to now. The five-minute bound
        // leaves room for the test's own run time.
        app.Do("answer 2");
        Assert.Equal("YES", Setting(app, "RATEREMIND"));
        Assert.True((DateTime.Now - DateTime.Parse(Setting(app, "REMINDDATE"))).TotalMinutes < 5);
    }

    [Fact]
    public async Task P14_AppBarNavigatesAndRefreshReloadsTheCurrentPage()
    {
        await using var service = new Service();
        using var alice = service.As("alice@example.com", "alice123");
        using var app = Start(service);
        AppBar(app, "btnProfile");
        Assert.Contains("ProfilePage", app.Show());
        AppBar(app, "btnFindFriends");
        Assert.Contains("FindFriends", app.Show());
        // The search button opens a pane rather than a page, so its tap output is checked.
        Assert.Contains("search pane open", AppBar(app, "btnSearch"));
        AppBar(app, "btnHome");
        var screen = app.Show();
        Assert.Contains("Home", screen);
        // Counts the pieces of the text between #lstTimeLine and #lstPopular after splitting on
        // the quoted name. That is the number of occurrences plus one, so two occurrences give 3.
        // The timeline marker must come before the popular one.
        int Daves(string s) => s.Substring(s.IndexOf("#lstTimeLine"), s.IndexOf("#lstPopular") - s.IndexOf("#lstTimeLine")).Split("\"Dave Diaz\"").Length;
        var before = Daves(screen);
        // User 1001 stops following 1004 directly on the service. Only a real reload can then
        // lower that author's count on the timeline.
        Assert.True(alice.DeleteAsync("users/1004/followers").Result.IsSuccessStatusCode);
        AppBar(app, "btnRefresh");
        Assert.True(Daves(app.Show()) < before);
    }

    [Fact]
    public async Task PrivateOverlayShowsOnlyForPrivateUsers()
    {
        await using var service = new Service();
        using var app = Start(service);
        OpenAuthor(app, "Carol Chen");
        // The first author is private and must show the private overlay. The second must show its
        // name without one.
        Assert.Contains("StackPanel #PrivateGridF", app.Show());
        app.Do("back");
        OpenAuthor(app, "Erin Evans");
        var screen = app.Show();
        Assert.Contains("TextBlock #txtName \"Erin Evans\"", screen);
        Assert.DoesNotContain("PrivateGridF", screen);
    }

    [Fact]
    public async Task FollowButtonStaysOnFollowWhenTheServiceRefuses()
    {
        await using var service = new Service();
        using var frank = service.As("frank@example.com", "frank123");
        using var app = Start(service);
        // Opens the signed-in user's own author page, where following is refused.
        OpenAuthor(app, "Alice Archer");
        Assert.Contains("Grid #btnFollowUser", app.Show());
        app.Do("tap btnFollowUser");
        var screen = app.Show();
        // After the refused tap, the button must stay on follow and 1001 must not appear in its
        // own following list.
        Assert.Contains("Grid #btnFollowUser", screen);
        Assert.DoesNotContain("btnUnFollowUser", screen);
        Assert.DoesNotContain(1001, Following(frank, 1001));
    }

    [Fact]
    public async Task NotificationTextsFollowTheType()
    {
        await using var service = new Service();
        using var bob = service.As("bob@example.com", "bob123");
        // Another seeded user comments on post 2001 with colons and "<:>" in the text. The notice
        // must show that comment whole after its fixed prefix.
        Service.Data(bob.PostAsync("posts/2001/comments", new FormUrlEncodedContent(new Dictionary<string, string> { ["comment"] = "a: b post<:>: c" })).Result);
        using var app = Start(service);
        app.Do("tap btnNotifications");
        var screen = app.Show();
        // Follow, like and comment notices each use their own wording. Comment notices append the
        // comment text.
        Assert.Contains("TextBlock \"Erin Evans is now following you!\"", screen);
        Assert.Contains("TextBlock \"Dave Diaz liked your post!\"", screen);
        Assert.Contains("TextBlock \"Dave Diaz commented on your post: The laser wins\"", screen);
        Assert.Contains("TextBlock \"Bob Baker commented on your post: a: b post<:>: c\"", screen);
    }
}
