/*
 * Covers the Find People view reached from the profile: the contacts tab with its consent dialog,
 * the Twitter tab before and after connecting, and the search tab's invites. WithContacts prepares
 * a data folder whose contacts.json the app reads as the phone's contact store, and Users counts
 * the tappable user rows on a screen. Each test signs in, opens the view through OpenFindPeople
 * and then works on one of its tabs.
 */
namespace App.Tests;

public class FindPeopleTests
{
    /// <summary>A data folder whose phone contact store holds a phone match (Bob), a name match (Dave) and two others.</summary>
    static string WithContacts()
    {
        // Each call makes a fresh temporary folder to pass to AppRun as its data folder; of the
        // four contacts, only Bob by phone and Dave by name match users at the service.
        var appData = Directory.CreateTempSubdirectory("vine-").FullName;
        File.WriteAllText(Path.Combine(appData, "contacts.json"), """
            [{"name": "Bobby", "phone": "+1 503 555 0102"}, {"name": "Dave Diaz"},
             {"name": "Nobody Known", "phone": "+1 999 555 0000"}, {"name": "Erin", "email": "erin@example.com"}]
            """);
        return appData;
    }

    /// <summary>Profile → Find People.</summary>
    static string OpenFindPeople(AppRun app)
    {
        app.Do("appbar");
        app.Do("tap btnProfile");
        app.Do("tap btnFindPeople");
        return app.Show();
    }

    /// <summary>The users listed on the open tab (one tappable row each).</summary>
    static int Users(string screen) => screen.Split('\n').Count(l => l.Trim() == "Grid (User_OnTapped)");

    [Fact]
    public async Task ContactsTabAsksConsentListsTheMatchedUsersAndOpensTheirAuthorPage()
    {
        await using var service = new Service();
        using var app = new AppRun(service, WithContacts());
        app.SignIn();
        var screen = OpenFindPeople(app);
        Assert.Contains("FindPeopleView", screen);
        // The contacts tab comes first and is selected when the view opens.
        Assert.Contains("[0] PivotItem #Mail (selected)", screen);

        app.Do("tap ConnectToContactsButton");
        Assert.Contains("Dialog \"Address book\" \"Your address book contacts will be sent to Vine", app.Show());
        app.Do("answer 1");
        screen = app.Show();
        // Consent sends the contacts and lists the two matches, and the connect button goes away.
        Assert.Equal(2, Users(screen));
        Assert.Contains("ContentPresenter \"Bob Baker\"", screen);
        Assert.Contains("ContentPresenter \"Dave Diaz\"", screen);
        Assert.DoesNotContain("#ConnectToContactsButton", screen);

        // The consent is kept: a refresh sends the contacts again without asking.
        app.Do("tap Refresh_Click");
        Assert.DoesNotContain("Dialog", app.Show());

        app.Do("tap ListOfContacts[0]/User_OnTapped");
        screen = app.Show();
        Assert.Contains("AuthorPage", screen);
        Assert.Contains("TextBlock #txtName \"Bob Baker\"", screen);
    }

    [Fact]
    public async Task DecliningConsentOrAFailingContactStoreLeavesTheButtonForAnotherTry()
    {
        await using var service = new Service();
        using var app = new AppRun(service, WithContacts());
        app.SignIn();
        OpenFindPeople(app);
        app.Do("tap ConnectToContactsButton");
        app.Do("answer 2");
        var screen = app.Show();
        Assert.DoesNotContain("Dialog", screen);
        Assert.Contains("Button #ConnectToContactsButton", screen);
        Assert.Equal(0, Users(screen));
        // Declining stores no ISADDRESSBOOKENABLED setting in local.json, so the next tap asks
        // again.
        Assert.DoesNotContain("ISADDRESSBOOKENABLED", File.ReadAllText(Path.Combine(app.AppData, "Settings", "local.json")));

        app.Do("tap ConnectToContactsButton");
        Assert.Contains("Dialog \"Address book\"", app.Show());

        var contacts = Path.Combine(app.AppData, "contacts.json");
        var book = File.ReadAllText(contacts);
        // Broken JSON makes reading the contact store fail after consent, and the button stays for
        // another try; with the file restored, the next tap lists both matches.
        File.WriteAllText(contacts, "[{");
        app.Do("answer 1");
        Assert.Contains("Button #ConnectToContactsButton (", app.Show());
        File.WriteAllText(contacts, book);
        app.Do("tap ConnectToContactsButton");
        Assert.Equal(2, Users(app.Show()));
    }

    [Fact]
    public async Task WithoutTwitterTheTabOffersToConnectAndListsTheFriendsOnceConnected()
    {
        await using var service = new Service();
        using var app = new AppRun(service);
        app.SignIn();
        OpenFindPeople(app);
        app.Do("tap TwitterImage");
        Assert.Contains("Button #ConnectToTwitterButton \"connect to twitter\"", app.Show());
        app.Do("tap ConnectToTwitterButton");
        Assert.Contains("LoginTwitterView", app.Show());
        app.Do("type txtTwitterUser alice_tw");
        app.Do("type txtTwitterPassword tweet123");
        app.Do("tap btnTwitterSignIn");
        var screen = app.Show();
        Assert.Contains("FindPeopleView", screen);
        // After connecting, the view comes back on the second tab with two friends listed.
        Assert.Contains("[1] PivotItem (selected)", screen);
        Assert.Equal(2, Users(screen));
        Assert.Contains("TextBlock \"Bob Baker\"", screen);

        app.Do("tap ListOfTwitterFriends[0]/User_OnTapped");
        screen = app.Show();
        Assert.Contains("AuthorPage", screen);
        Assert.Contains("TextBlock #txtName \"Bob Baker\"", screen);
    }

    [Fact]
    public async Task SearchTabInvitesBySmsAndMailAndOpensSearch()
    {
        await using var service = new Service();
        using var app = new AppRun(service);
        app.SignIn();
        OpenFindPeople(app);
        app.Do("tap SearchImage");
        // Both invites carry the signed-in user's link, user 1001.
        Assert.Contains("sms:  Follow me on Vine: vine://user/1001", app.Do("tap Tap_InviteText"));
        Assert.Contains("mail:  Follow me on Vine Follow me on Vine: vine://user/1001", app.Do("tap Tap_InviteMail"));
        app.Do("tap Tap_SearchPeople");
        Assert.Contains("SearchPage", app.Show());
    }
}
