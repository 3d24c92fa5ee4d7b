/*
 * Sends like and unlike requests for a post to the remote API and reports whether each one
 * succeeded. Both methods build the same posts/{id}/likes URL on App.ApiUrl and differ only in the
 * HTTP method, POST to like and DELETE to unlike. Each attaches the client headers and the session
 * key from AuthUserHelper.Data.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Vine.Models
{
    public class LikeUnlikeModel
    {

        public async Task<bool> LikeVideo(string PostId)
        {

            try
            {
                // The id is appended without encoding; for id 123 the target is App.ApiUrl
                // followed by posts/123/likes.
                var request = new HttpRequestMessage(HttpMethod.Post, App.ApiUrl + "posts/" + PostId + "/likes");
                request.Headers.Add("User-Agent", "winphone/1.0");
                request.Headers.Add("X-Vine_Client", "winphone/1.0");
                request.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
                var http = new HttpClient();
                var response = await http.SendAsync(request);
                // Only status 200 counts as success, so any other status, including other 2xx
                // codes, returns false.
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                // Any thrown error, including a null AuthUserHelper.Data or a network failure, is
                // reported the same way as a rejected request.
                return false;
            }
        }

        public async Task<bool> UnlikeVideo(string postId)
        {

            try
            {
                var request = new HttpRequestMessage(HttpMethod.Delete, App.ApiUrl + "posts/" + postId + "/likes");
                request.Headers.Add("User-Agent", "winphone/1.0");
                request.Headers.Add("X-Vine_Client", "winphone/1.0");
                request.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
                var http = new HttpClient();
                var response = await http.SendAsync(request);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }
}
