/*
 * Adds or removes a repost through the API. Each call builds its URL from App.ApiUrl, adds client
 * headers and the session key from AuthUserHelper.Data, and returns the server response unchanged.
 * Any exception becomes a 400 response, so callers check the status code instead of catching.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Vine.Models
{
    public class RepostModel
    {

        public async Task<HttpResponseMessage> AddRepost(string Post_id)
        {
            try
            {
                // For Post_id "42" the path ends in posts/42/repost.
                var request = new HttpRequestMessage(HttpMethod.Post, App.ApiUrl + "posts/" + Post_id + "/repost");
                request.Headers.Add("User-Agent", "winphone/1.0");

                request.Headers.Add("X-Vine_Client", "winphone/1.0");
                // The session key is read when the call runs, so AuthUserHelper.Data must be set
                // beforehand; if it is not, the failure lands in the catch below.
                request.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);

                var client = new HttpClient();
                var response = await client.SendAsync(request);
                return response;
            }
            catch (Exception ex)
            {
                // Network errors and setup failures both come back as a bare 400 with no server
                // content.
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
            }
        }

        public async Task<HttpResponseMessage> DeleteRepost(string Post_id, long RepostId)
        {
            try
            {
                // The long RepostId is appended as text; post 42 with repost 7 gives
                // posts/42/repost/7.
                var request = new HttpRequestMessage(HttpMethod.Delete, App.ApiUrl + "posts/" + Post_id + "/repost/" + RepostId);
                request.Headers.Add("User-Agent", "winphone/1.0");

                request.Headers.Add("X-Vine_Client", "winphone/1.0");
                request.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);

                var client = new HttpClient();
                var response = await client.SendAsync(request);
                return response;
            }
            catch (Exception ex)
            {
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
            }
        }
    }
}
