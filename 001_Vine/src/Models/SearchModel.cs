/*
 * Runs user and tag searches against the API. Each method appends the search term to a path under
 * App.ApiUrl and sends a GET with client headers and the current session key. It returns the
 * server response unchanged.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Vine.Models
{
    public class SearchModel
    {

        public async Task<HttpResponseMessage> SearchUsers(string searchTerm)
        {
            try
            {
                // The term is concatenated as given; "cat" yields users/search/cat.
                var request = new HttpRequestMessage(HttpMethod.Get, App.ApiUrl + "users/search/" + searchTerm);
                request.Headers.Add("User-Agent", "winphone/1.0");

                request.Headers.Add("X-Vine_Client", "winphone/1.0");
                request.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);

                var client = new HttpClient();
                var response = await client.SendAsync(request);
                return response;
            }
            catch (Exception ex)
            {
                // Any exception, including a missing session, becomes a 400 response that callers
                // must test for.
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
            }
        }


        public async Task<HttpResponseMessage> SearchTags(string searchTerm)
        {
            try
            {
                // Same request shape as SearchUsers, but under tags/search/.
                var request = new HttpRequestMessage(HttpMethod.Get, App.ApiUrl + "tags/search/" + searchTerm);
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
