using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

namespace App.Tests;

/// <summary>The service stand-in, started in-process on a free loopback port with the seed data.</summary>
public sealed class Service : IAsyncDisposable
{
    readonly WebApplication _app;
    public string Url { get; }

    public Service()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
        probe.Stop();
        _app = VineService.ServiceHost.Create(["--urls", Url, "--seed", Path.Combine(AppContext.BaseDirectory, "seed.json")]);
        _app.StartAsync().GetAwaiter().GetResult();
    }

    /// <summary>A client signed in as the given seed user, for looking at the service's state.</summary>
    public HttpClient As(string email, string password)
    {
        var http = new HttpClient { BaseAddress = new Uri(Url) };
        var reply = http.PostAsync("users/authenticate", new FormUrlEncodedContent(new Dictionary<string, string> { ["username"] = email, ["password"] = password })).Result;
        http.DefaultRequestHeaders.Add("vine-session-id", Data(reply).GetProperty("key").GetString());
        return http;
    }

    public static JsonElement Data(HttpResponseMessage reply)
    {
        Assert.Equal(HttpStatusCode.OK, reply.StatusCode);
        return JsonDocument.Parse(reply.Content.ReadAsStringAsync().Result).RootElement.GetProperty("data");
    }

    public static JsonElement Get(HttpClient http, string path) => Data(http.GetAsync(path).Result);

    public async ValueTask DisposeAsync() => await _app.StopAsync();
}

/// <summary>
/// The program started as the README starts it (a child process with the URL settings pointed at the service),
/// driven through the shell with the commands a person types.
/// </summary>
public sealed class AppRun : IDisposable
{
    readonly Process _process;
    readonly StringBuilder _out = new();
    readonly SemaphoreSlim _changed = new(0);
    int _read;

    public string AppData { get; }

    public AppRun(Service service, string appData = null, string argument = null)
    {
        AppData = appData ?? Directory.CreateTempSubdirectory("vine-").FullName;
        var info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Vine.dll"));
        if (argument != null) info.ArgumentList.Add(argument);
        foreach (var name in new[] { "API_URL", "MEDIA_URL", "TWITTER_URL" }) info.Environment[name] = service.Url;
        info.Environment["APP_DATA"] = AppData;
        info.Environment["SHELL_SETTLE_MS"] = "300";
        _process = Process.Start(info);
        new Thread(() =>
        {
            int c;
            while ((c = _process.StandardOutput.Read()) >= 0)
            {
                lock (_out) _out.Append((char)c);
                _changed.Release();
            }
            _changed.Release();
        }) { IsBackground = true }.Start();
        Prompt();
    }

    /// <summary>Waits for the shell's prompt and returns what was printed before it.</summary>
    string Prompt()
    {
        var deadline = DateTime.UtcNow.AddSeconds(60);
        while (true)
        {
            lock (_out)
            {
                var text = _out.ToString(_read, _out.Length - _read);
                var end = text.StartsWith("> ") ? 0 : text.IndexOf("\n> ", StringComparison.Ordinal) + 1;
                if (end > 0 || text.StartsWith("> "))
                {
                    _read += end + 2;
                    return text.Substring(0, end);
                }
                if (_process.HasExited && !_changed.Wait(0)) throw new Exception("The program ended:\n" + text);
            }
            if (DateTime.UtcNow > deadline) throw new TimeoutException("No prompt; the screen said:\n" + _out);
            _changed.Wait(1000);
        }
    }

    /// <summary>Carries out one shell command and returns what it printed.</summary>
    public string Do(string command)
    {
        _process.StandardInput.WriteLine(command);
        _process.StandardInput.Flush();
        return Prompt();
    }

    public string Show() => Do("show");

    /// <summary>Signs in through the splash form and waits out the splash pause.</summary>
    public string SignIn(string email = "alice@example.com", string password = "alice123")
    {
        Do("type txtEmail " + email);
        Do("type txtPassword " + password);
        Do("tap btnSignIn");
        Do("wait 1200");
        return Show();
    }

    public int Quit()
    {
        _process.StandardInput.WriteLine("quit");
        _process.StandardInput.Close();
        _process.WaitForExit(30000);
        return _process.ExitCode;
    }

    public void Dispose()
    {
        if (!_process.HasExited) _process.Kill(true);
        _process.Dispose();
    }
}
