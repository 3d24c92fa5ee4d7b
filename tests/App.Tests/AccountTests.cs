/*
 * Drives the app through its text shell against a fresh in-process service in each test, and
 * checks the account flows: the sign-in form, failed and successful sign-in, sign-up, a session
 * kept across restarts, password reset, Twitter sign-in and launching from a pinned tile. Each
 * test builds a Service and then one or more AppRun processes. Commands go in through Do, and Show
 * returns the rendered screen as text for the assertions to search. The restart tests pass the
 * first run's AppData folder to the next run, so the new process reads the files the earlier one
 * wrote.
 */
namespace App.Tests;

public class AccountTests
{
    [Fact]
    public async Task StartShowsTheSignInForm()
    {
        await using var service = new Service();
        using var app = new AppRun(service);
        var screen = app.Show();
        Assert.Contains("Splash", screen);
        Assert.Contains("TextBox #txtEmail", screen);
        Assert.Contains("PasswordBox #txtPassword", screen);
        Assert.Contains("Button #btnSignIn", screen);
        Assert.Contains("Button #btnTwitter", screen);
        // Quit returns the process exit code, and 0 is expected after quitting straight from the
        // sign-in form.
        Assert.Equal(0, app.Quit());
    }

    [Fact]
    public async Task SignInShowsHomeWithTimelineAndPopular_WrongPasswordShowsTheServiceError()
    {
        await using var service = new Service();
        using var app = new AppRun(service);
        app.Do("type txtEmail alice@example.com");
        app.Do("type txtPassword nope");
        app.Do("tap btnSignIn");
        var screen = app.Show();
        // The service's error text comes up in a dialog while the splash form stays behind it;
        // answering 1 closes the dialog before the correct sign-in.
        Assert.Contains("Dialog \"Vine\" \"That username or password is incorrect.\"", screen);
        Assert.StartsWith("Splash", screen);
        app.Do("answer 1");

        screen = app.SignIn();
        Assert.StartsWith("LandingPage", screen);
        Assert.Contains("Home", screen);
        Assert.Contains("GridView #lstTimeLine", screen);
        // Taking the substring from the list's own id keeps a "[14]" elsewhere on the screen from
        // matching; it shows the timeline has an item at index 14.
        Assert.Contains("[14]", screen.Substring(screen.IndexOf("#lstTimeLine")));
        Assert.Contains("[0]", screen.Substring(screen.IndexOf("#lstPopular")));
    }

    [Fact]
    public async Task SignUpSignsInAsTheNewUser()
    {
        await using var service = new Service();
        using var app = new AppRun(service);
        app.Do("type txtUsername Zoe Zed");
        app.Do("type txtEmail zoe@example.com");
        app.Do("type txtPassword zoe123");
        app.Do("tap btnSignUp");
        // The 1200 ms wait lets the sign-up finish and the splash pause pass before Home is
        // checked, as SignIn does.
        app.Do("wait 1200");
        Assert.Contains("Home", app.Show());
        // A separate HTTP client signed in as the new account shows the service stored the
        // username, and the user file in LocalState shows the app saved it too.
        using var zoe = service.As("zoe@example.com", "zoe123");
        Assert.Equal("Zoe Zed", Service.Get(zoe, "users/me").GetProperty("username").GetString());
        Assert.Contains("<username>Zoe Zed</username>", File.ReadAllText(Path.Combine(app.AppData, "LocalState", "AuthUserFinal2.xml")));
    }

    [Fact]
    public async Task SessionIsKeptAcrossARestart_SignOutForgetsIt()
    {
        await using var service = new Service();
        string appData;
        using (var first = new AppRun(service))
        {
            first.SignIn();
            appData = first.AppData;
            Assert.Equal(0, first.Quit());
        }
        // The second run reuses the first run's data folder, so it should open on Home from the
        // kept session without a sign-in.
        using (var second = new AppRun(service, appData))
        {
            second.Do("wait 1200");
            Assert.Contains("Home", second.Show());
            second.Do("settings");
            // Settings option 3 is Sign out, and answering it must bring back the splash form.
            Assert.Contains("(3) Sign out", second.Show());
            second.Do("answer 3");
            Assert.StartsWith("Splash", second.Show());
            second.SignIn();
            second.Do("settings");
            Assert.DoesNotContain("(5)", second.Show());
            second.Do("answer 3");
            second.Quit();
        }
        // After sign-out the password vault file no longer holds alice's entry, so a third run on
        // the same folder starts on the splash form.
        Assert.DoesNotContain("Vine-alice@example.com", File.ReadAllText(Path.Combine(appData, "passwordvault.json")));
        using var third = new AppRun(service, appData);
        third.Do("wait 1200");
        Assert.StartsWith("Splash", third.Show());
    }

    [Fact]
    public async Task ResetPasswordConfirmsForAKnownEmailAndFailsForAnUnknownOne()
    {
        await using var service = new Service();
        using var app = new AppRun(service);
        app.SignIn();
        app.Do("settings");
        app.Do("answer 4");
        app.Do("type txtResetEmail nobody@example.com");
        app.Do("tap btnResetPassword");
        app.Do("answer 2");
        // An unknown email ends in the "Unable to reset" message; answering 1 goes back to the
        // reset dialog, where a known email then succeeds.
        Assert.Contains("Unable to reset your password", app.Show());
        app.Do("answer 1");
        Assert.Contains("CustomDialog #ResetPasswordDialog", app.Show());
        app.Do("type txtResetEmail alice@example.com");
        app.Do("tap btnResetPassword");
        app.Do("answer 2");
        Assert.Contains("successfully reset", app.Show());
    }

    [Fact]
    public async Task TwitterSignInSignsInAndKeepsTheTwitterTokens_AFailedOneKeepsNone()
    {
        await using var service = new Service();
        using var app = new AppRun(service);
        // The saved user file is read after each attempt to see which Twitter ids were stored.
        var user = Path.Combine(app.AppData, "LocalState", "AuthUserFinal2.xml");
        app.Do("tap btnTwitter");
        app.Do("type txtTwitterUser newbird");
        app.Do("type txtTwitterPassword tweet123");
        app.Do("tap btnTwitterSignIn");
        // A Twitter account with no linked user shows this message, and the email sign-in that
        // follows must not store that attempt's id 5009.
        Assert.Contains("No account is linked to that Twitter account.", app.Show());
        app.Do("answer 1");
        app.SignIn("bob@example.com", "bob123");
        Assert.DoesNotContain("<twit_id>5009</twit_id>", File.ReadAllText(user));
        app.Do("settings");
        // Settings option 3 signs out, so the second attempt starts from the splash form.
        app.Do("answer 3");

        app.Do("tap btnTwitter");
        app.Do("type txtTwitterUser alice_tw");
        app.Do("type txtTwitterPassword wrong");
        app.Do("tap btnTwitterSignIn");
        // A wrong Twitter password shows a Twitter dialog; after it is dismissed, correcting the
        // password in the same form is enough to sign in.
        Assert.Contains("Dialog \"Twitter\"", app.Show());
        app.Do("answer 1");
        app.Do("type txtTwitterPassword tweet123");
        app.Do("tap btnTwitterSignIn");
        app.Do("wait 1200");
        Assert.Contains("Home", app.Show());
        var saved = File.ReadAllText(user);
        // The stored user keeps the Twitter id, a token that begins with that id, and the linked
        // app user id.
        Assert.Contains("<twit_id>5001</twit_id>", saved);
        Assert.Contains("<twit_token>5001-", saved);
        Assert.Contains("<userId>1001</userId>", saved);
    }

    [Fact]
    public async Task LaunchFromAPinnedAuthorTileOpensThatAuthorAfterTheSignInCheck()
    {
        await using var service = new Service();
        string appData;
        using (var app = new AppRun(service))
        {
            app.SignIn();
            app.Do("dismiss");
            app.Do("tap lstTimeLine[5]/Authorname_Click");
            // The pin button prints a pin line holding the tile argument IGA-1002, which the next
            // run is given as its start argument.
            Assert.Contains("pin: IGA-1002", app.Do("tap btnPinF"));
            appData = app.AppData;
            app.Quit();
        }
        // The third AppRun argument is the launch argument a tile would pass; with the kept
        // session the app checks the sign-in first and then opens that author's page.
        using var tile = new AppRun(service, appData, "IGA-1002");
        tile.Do("wait 1200");
        var screen = tile.Show();
        Assert.Contains("AuthorPage", screen);
        Assert.Contains("TextBlock #txtName \"Bob Baker\"", screen);
    }
}
