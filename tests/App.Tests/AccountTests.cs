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
        Assert.Equal(0, app.Quit());
    }
}
