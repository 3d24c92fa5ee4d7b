/*
 * Sends account requests to the Vine API and to Twitter's OAuth endpoint: email and Twitter
 * sign-in, sign-up, logout and password reset. Each method builds one HttpRequestMessage with
 * client headers and, where needed, a URL-encoded form body, sends it through a new HttpClient and
 * returns the raw response; the caller must check the status and read the body. Any exception
 * while building or sending becomes an empty 400 Bad Request response, so callers never see a
 * thrown error. VineTwitterLogin and SignupTwitter identify the user by Twitter id, OAuth token
 * and secret instead of a password. Logout reads the session key from AuthUserHelper.Data, so that
 * key must already be set.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Vine
{
    /// <summary>
    /// Holds no state, so each method stands alone and can run on any instance in any order.
    /// </summary>
    public class LoginModel
    {
        public async Task<HttpResponseMessage> EmailLogin(string email, string password)
        {

            try
            {
                
                var request = new HttpRequestMessage(HttpMethod.Post, App.ApiUrl + "users/authenticate");
                request.Headers.Add("User-Agent", "winphone/1.0");
                request.Headers.Add("X-Vine_Client", "winphone/1.0");
                // UrlEncode keeps user input from splitting the form; a password "a&b=c" is sent
                // as "a%26b%3Dc".
                string body = "username=" + WebUtility.UrlEncode(email) + "&password=" + WebUtility.UrlEncode(password);
                var content = new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded");
                // StringContent sets "application/x-www-form-urlencoded; charset=utf-8"; this
                // replaces it with the bare media type, without the charset parameter.
                content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                request.Content = content;
                // The handler inflates a GZip-compressed reply before the caller reads it. The new
                // CookieContainer holds cookies for this one exchange only.
                var handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip, CookieContainer = new System.Net.CookieContainer() };
                var client = new HttpClient(handler);
                var response = await client.SendAsync(request);
                return response;
            }
            catch (Exception ex)
            {
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
            }       
        }
        /// <summary>
        /// Exchanges a Twitter username and password for access credentials at oauth/access_token.
        /// AuthHeader is added verbatim, so it must already be a complete, signed OAuth
        /// Authorization value. If the header parser rejects it, the exception ends in the 400
        /// result.
        /// </summary>
        public async Task<HttpResponseMessage> TwitterFirstLogin(string username, string password, string AuthHeader)
        {
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, App.TwitterUrl + @"oauth/access_token");
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                request.Headers.Add("User-Agent", "Hammock");
                request.Headers.Add("Authorization", AuthHeader);
                // Asks for an uncompressed reply, because this HttpClient has no decompression
                // handler.
                request.Headers.AcceptEncoding.Add(new StringWithQualityHeaderValue("identity"));
                // EscapeDataString percent-encodes a space as %20 rather than "+". OAuth 1.0
                // signing covers form body parameters, so these values must match the ones signed
                // into AuthHeader.
                string body = "x_auth_mode=client_auth&x_auth_password=" + Uri.EscapeDataString(password) + "&x_auth_username=" + Uri.EscapeDataString(username) + "&send_error_codes=true";
                var content = new StringContent(body, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded");
                content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                request.Content = content;
                var client = new HttpClient();
                var response = await client.SendAsync(request);

                return response;
            }
            catch (Exception e)
            {
                e.ToString();
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
            }

        }
        /// <summary>
        /// Signs in to Vine with Twitter credentials instead of a password. Token and Secret are
        /// URL-encoded into the body; id is inserted as given.
        /// </summary>
        public async Task<HttpResponseMessage> VineTwitterLogin(string id, string Token, string Secret)
        {

            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, App.ApiUrl + "users/authenticate/twitter");
                request.Headers.Add("User-Agent", "android/1.4.4");
                request.Headers.Add("X-Vine-Client", "android/1.4.4");
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("*/*"));
                request.Headers.AcceptEncoding.Add(new StringWithQualityHeaderValue("identity"));
                string body = "deviceToken=DEVICE_TOKEN_PLACEHOLDER" + "&twitterId=" + id + "&twitterOauthSecret=" + WebUtility.UrlEncode(Secret) + "&twitterOauthToken=" + WebUtility.UrlEncode(Token);
                var content = new StringContent(body, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded");
                content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                request.Content = content;
                var client = new HttpClient();
                var response = await client.SendAsync(request);

                return response;
            }
            catch (Exception e)
            {
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
            }

        }
        /// <summary>
        /// Ends the session with DELETE on the same users/authenticate path the email login POSTs
        /// to. If AuthUserHelper.Data is null, reading session_key throws, and the method returns
        /// the 400 response.
        /// </summary>
        public async Task<HttpResponseMessage> Logout()
        {

            try
            {
                var request = new HttpRequestMessage(HttpMethod.Delete, App.ApiUrl + "users/authenticate");
                request.Headers.Add("User-Agent", "winphone/1.0");
                request.Headers.Add("X-Vine_Client", "winphone/1.0");
                request.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
                var client = new HttpClient();
                var response = await client.SendAsync(request);
                return response;
            }
            catch (Exception)
            {
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
            }
        }
        public async Task<HttpResponseMessage> ResetPassword(string email)
        {
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Get, App.ApiUrl + "users/forgotPassword?email=" + WebUtility.UrlEncode(email));
                request.Headers.Add("User-Agent", "winphone/1.0");
                request.Headers.Add("X-Vine_Client", "winphone/1.0");
                var client = new HttpClient();
                var response = await client.SendAsync(request);
                return response;
            }
            catch (Exception)
            {
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
            }
        }
        /// <summary>
        /// Creates an account with a POST to users. The body carries authenticate=true, the same
        /// field SignupTwitter sends. The name argument goes in the username field.
        /// </summary>
        public async Task<HttpResponseMessage> SignupEmail(string email, string password, string name)
        {
               
            try
            {      
                var request = new HttpRequestMessage(HttpMethod.Post, App.ApiUrl + "users");
                request.Headers.Add("User-Agent", "winphone/1.0");
                request.Headers.Add("X-Vine_Client", "winphone/1.0");
                string body = "email=" + WebUtility.UrlEncode(email) +"&password=" + WebUtility.UrlEncode(password) + @"&username=" + WebUtility.UrlEncode(name) + "&authenticate=true";
                var content = new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded");
                content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                request.Content = content;
                var client = new HttpClient();
                var response = await client.SendAsync(request);
                return response;         
            }
            catch (Exception)
            {
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
            }
                  
        }
        /// <summary>
        /// Uses the same users endpoint and authenticate field as SignupEmail. Like
        /// VineTwitterLogin, it sends the android client headers and identifies the user by Twitter
        /// id, token and secret.
        /// </summary>
        public async Task<HttpResponseMessage> SignupTwitter(string id, string Token, string Secret, string name)
        {
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, App.ApiUrl + "users");
                request.Headers.Add("User-Agent", "android/1.4.4");
                request.Headers.Add("X-Vine-Client", "android/1.4.4");
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("*/*"));
                request.Headers.AcceptEncoding.Add(new StringWithQualityHeaderValue("identity"));
                string body = "username=" + WebUtility.UrlEncode(name) +"&twitterId=" + id + "&twitterOauthSecret=" + WebUtility.UrlEncode(Secret) + "&twitterOauthToken=" + WebUtility.UrlEncode(Token) + "&authenticate=true";
                var content = new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded");
                content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                request.Content = content;
                var client = new HttpClient();
                var response = await client.SendAsync(request);
                return response;
            }
            catch (Exception)
            {
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
            }
        }

    }
}
