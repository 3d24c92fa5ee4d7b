/*
 * Sends authenticated HTTP calls about the follow relationships of the signed-in user. Every
 * method builds a fresh HttpRequestMessage and HttpClient, adds client headers and the
 * vine-session-id taken from AuthUserHelper.Data, and awaits SendAsync. FollowUser and
 * UnFollowUser reduce the outcome to a Boolean, while the other four return the
 * HttpResponseMessage for the caller to read. AuthUserHelper.Data must be populated before any
 * call, because each request is built outside the try block and an error there propagates instead
 * of being caught.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Windows.Storage;

namespace Vine
{
    #region FollowUnFollow
    public class FollowUnFollowModel
    {
        /// <summary>
        /// Posts to users/{user_id}/followers, so user_id 42 yields App.ApiUrl +
        /// "users/42/followers" and ApiUrl must end with any separator the path needs. Returns true
        /// only for status 200. Any other status, including other 2xx codes, and any exception
        /// while sending give false.
        /// </summary>
        public async Task<Boolean> FollowUser(long user_id)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, new Uri(App.ApiUrl + "users/" + user_id + "/followers"));
            request.Headers.Add("User-Agent", "winphone/1.0");
            request.Headers.Add("X-Vine_Client", "winphone/1.0");
            request.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
            HttpClient client = new HttpClient();
            try
            {
                HttpResponseMessage httpResponse = await client.SendAsync(request);
                if (httpResponse.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same URL as FollowUser but with DELETE, and the Boolean follows the same rule:
        /// true only on 200.
        /// </summary>
        public async Task<Boolean> UnFollowUser(long user_id)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Delete, new Uri(App.ApiUrl + "users/" + user_id + "/followers"));
            request.Headers.Add("User-Agent", "winphone/1.0");
            request.Headers.Add("X-Vine_Client", "winphone/1.0");
            request.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
            HttpClient client = new HttpClient();
            try
            {
                HttpResponseMessage httpResponse = await client.SendAsync(request);
                if (httpResponse.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Lists the followers of the signed-in user, whose id comes from
        /// AuthUserHelper.Data.userId rather than from a parameter.
        /// </summary>
        public async Task<HttpResponseMessage> GetFollowers()
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, new Uri(App.ApiUrl + "users/" + AuthUserHelper.Data.userId + "/followers"));
            request.Headers.Add("User-Agent", "winphone/1.0");
            request.Headers.Add("X-Vine_Client", "winphone/1.0");
            request.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
            HttpClient client = new HttpClient();
            try
            {
                HttpResponseMessage httpResponse = await client.SendAsync(request);
                return httpResponse;
            }
            catch (Exception)
            {
                // Server statuses, errors included, are returned unchanged above; only a thrown
                // exception becomes this synthetic 400, so a caller sees the same code for a
                // server 400 and a failed send.
                return new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest);
            }
        }

        /// <summary>
        /// addressBook goes out as the "addressBook" form part and locale as "locale". Swapping the arguments
        /// swaps the fields.
        /// </summary>
        public async Task<HttpResponseMessage> GetSuggestedContacts(StringContent addressBook, StringContent locale)
        {
            // Uses PUT, not GET, to the signed-in user's following/suggested/contacts path and
            // carries the two parts as multipart form data.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, new Uri(App.ApiUrl + "users/" + AuthUserHelper.Data.userId + "/following/suggested/contacts"));
            request.Headers.Add("User-Agent", "winphone/1.0");
            request.Headers.Add("X-Vine_Client", "winphone/1.0");
            request.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
            // Fixed multipart boundary. It must not appear inside the addressBook or locale content.
            MultipartFormDataContent Content = new MultipartFormDataContent("--dcb0eaa4-860c-4bc3-b771-5ae721c3b3e0");
            Content.Add(addressBook, "addressBook");
            Content.Add(locale, "locale");
            request.Content = Content;
            HttpClient client = new HttpClient();
            try
            {
                HttpResponseMessage httpResponse = await client.SendAsync(request);
                return httpResponse;
            }
            catch (Exception)
            {
                return new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest);
            }
        }

        public async Task<HttpResponseMessage> GetTwitterContacts(string Token, string Secret)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, new Uri(App.ApiUrl + "users/" + AuthUserHelper.Data.userId + "/following/suggested/twitter"));
            request.Headers.Add("User-Agent", "android/1.4.4");
            request.Headers.Add("X-Vine-Client", "android/1.4.4");
            request.Headers.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("*/*"));
            request.Headers.AcceptEncoding.Add(new System.Net.Http.Headers.StringWithQualityHeaderValue("identity"));
            request.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
            // Token and secret are URL-encoded so characters such as & or = stay inside their own
            // field; a secret a&b is sent as a%26b.
            var data = "twitterOauthToken=" + System.Net.WebUtility.UrlEncode(Token) + "&twitterOauthSecret=" + System.Net.WebUtility.UrlEncode(Secret);
            var content = new StringContent(data, Encoding.UTF8, "application/x-www-form-urlencoded");
            // The StringContent constructor sets the media type with a charset=utf-8 parameter;
            // this line replaces it with the bare media type, while the body bytes stay UTF-8.
            content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
            request.Content = content;
            HttpClient client = new HttpClient();
            try
            {
                HttpResponseMessage httpResponse = await client.SendAsync(request);
                return httpResponse;
            }
            catch (Exception)
            {
                return new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest);
            }
        }

        /// <summary>
        /// Mirrors GetFollowers on the following path, with the same handling of statuses and
        /// exceptions.
        /// </summary>
        public async Task<HttpResponseMessage> GetFollowing()
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, new Uri(App.ApiUrl + "users/" + AuthUserHelper.Data.userId + "/following"));
            request.Headers.Add("User-Agent", "winphone/1.0");
            request.Headers.Add("X-Vine_Client", "winphone/1.0");
            request.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
            HttpClient client = new HttpClient();
            try
            {
                HttpResponseMessage httpResponse = await client.SendAsync(request);
                return httpResponse;
            }
            catch (Exception)
            {
                return new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest);
            }
        }
    }
    #endregion
}
