using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using Xunit;

namespace App.Tests;

public class ServiceTests
{
    [Fact]
    public async Task SignInPageLikeAndComment()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}";
        probe.Stop();
        var app = VineService.ServiceHost.Create(["--urls", url, "--seed", Path.Combine(AppContext.BaseDirectory, "seed.json")]);
        await app.StartAsync();
        try
        {
            using var http = new HttpClient { BaseAddress = new Uri(url) };
            Task<HttpResponseMessage> SignIn(string password) => http.PostAsync("/users/authenticate",
                new FormUrlEncodedContent(new Dictionary<string, string> { ["username"] = "alice@example.com", ["password"] = password }));
            async Task<JsonElement> Data(HttpResponseMessage m)
            {
                Assert.Equal(HttpStatusCode.OK, m.StatusCode);
                return JsonDocument.Parse(await m.Content.ReadAsStringAsync()).RootElement.GetProperty("data");
            }

            Assert.Equal(HttpStatusCode.Unauthorized, (await SignIn("wrong")).StatusCode);
            http.DefaultRequestHeaders.Add("vine-session-id", (await Data(await SignIn("alice123"))).GetProperty("key").GetString());

            async Task<JsonElement[]> Graph(int page) =>
                (await Data(await http.GetAsync($"/timelines/graph?page={page}&size=20"))).GetProperty("records").EnumerateArray().ToArray();
            var first = await Graph(1);
            Assert.Equal(20, first.Length);
            Assert.NotEmpty(await Graph(2));
            Assert.Empty(await Graph(9));

            var post = first.First(r => r.GetProperty("liked").GetInt32() == 0);
            var id = post.GetProperty("postId").GetString();
            Assert.Equal(HttpStatusCode.OK, (await http.PostAsync($"/posts/{id}/likes", null)).StatusCode);
            var liked = (await Graph(1)).Single(r => r.GetProperty("postId").GetString() == id);
            Assert.Equal(1, liked.GetProperty("liked").GetInt32());
            Assert.Equal(post.GetProperty("likes").GetProperty("count").GetInt32() + 1, liked.GetProperty("likes").GetProperty("count").GetInt32());

            var sent = await http.PostAsync($"/posts/{id}/comments", new StringContent(
                "userId=1001&comment=" + Uri.EscapeDataString("Nice & sunny +1"), null, "application/x-www-form-urlencoded"));
            Assert.Equal(HttpStatusCode.OK, sent.StatusCode);
            var comments = (await Data(await http.GetAsync($"/posts/{id}/comments?page=1&size=20"))).GetProperty("records");
            Assert.Equal("Nice & sunny +1", comments[0].GetProperty("comment").GetString());
        }
        finally
        {
            await app.StopAsync();
        }
    }
}
