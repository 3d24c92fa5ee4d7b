/*
 * Calls a remote user API for the signed-in user's own profile, another user's profile by id, and
 * the signed-in user's notifications, and sends PUT updates to the signed-in profile (privacy
 * flag, description, phone number, email). Each method builds a request URL from App.ApiUrl, adds
 * the same two client headers plus a session header read from AuthUserHelper.Data.session_key, and
 * sends it on a new HttpClient. The update methods build their form body from the profile values
 * held in AuthUserHelper.Data and swap in only the field being changed, so that data must be
 * loaded before any call here. Any exception inside a method is caught: methods returning a
 * response give a locally built 400, and the bool methods give false. The class keeps no state of
 * its own.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
namespace Vine.UIModels
{
    public class UserInfoModel
    {
        /// <summary>
        /// Requests the signed-in user's own profile with the fixed path segment "me" rather than
        /// an id. Whatever status the server sends back is returned unchanged, and the caller must
        /// check it; only an exception thrown while building or sending the request leads to the
        /// catch below.
        /// </summary>
        public async Task<HttpResponseMessage> GetSelfUserInfo()
        {
            try
            {
                var httpRequest =
                    new HttpRequestMessage(new HttpMethod("GET"), App.ApiUrl + "users/me");
                httpRequest.Headers.Add("User-Agent", "winphone/1.0");
                httpRequest.Headers.Add("X-Vine_Client", "winphone/1.0");
                //Get Session_Key: - Parsing Client Authenticated User Session ID
                httpRequest.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
                var httpClient = new HttpClient();
                HttpResponseMessage httpResponseMessage = await httpClient.SendAsync(httpRequest);
                return httpResponseMessage;
            }
            catch (Exception)
            {
                // This 400 is created locally and never came from the server, so from the status
                // alone a caller cannot tell a thrown exception from a real server rejection.
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
            }
        }

        /// <summary>
        /// User_id is appended as its decimal text, so an id of 42 gives the path users/profiles/42
        /// after App.ApiUrl.
        /// </summary>
        public async Task<HttpResponseMessage> GetUserInfo(long User_id)
        {
            try
            {
                var httpRequest =
                    new HttpRequestMessage(
                        new HttpMethod("GET"),
                        App.ApiUrl + "users/profiles/" + User_id);
                httpRequest.Headers.Add("User-Agent", "winphone/1.0");
                httpRequest.Headers.Add("X-Vine_Client", "winphone/1.0");
                //Get Session_Key: - Parsing Client Authenticated User Session ID
                httpRequest.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
                var httpClient = new HttpClient();
                HttpResponseMessage httpResponseMessage = await httpClient.SendAsync(httpRequest);
                return httpResponseMessage;
            }
            catch (Exception)
            {
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
            }
        }

        /// <summary>
        /// The path takes its user id from AuthUserHelper.Data.userId, not from a parameter, so
        /// this can only fetch notifications for the signed-in user. An id of 7 gives
        /// users/7/notifications.
        /// </summary>
        public async Task<HttpResponseMessage> GetUserNotifications()
        {
            try
            {
                var httpRequest =
                    new HttpRequestMessage(new HttpMethod("GET"), App.ApiUrl + "users/" + AuthUserHelper.Data.userId + "/notifications");
                httpRequest.Headers.Add("User-Agent", "winphone/1.0");
                httpRequest.Headers.Add("X-Vine_Client", "winphone/1.0");
                //Get Session_Key: - Parsing Client Authenticated User Session ID
                httpRequest.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
                var httpClient = new HttpClient();
                HttpResponseMessage httpResponseMessage = await httpClient.SendAsync(httpRequest);
                return httpResponseMessage;
            }
            catch (Exception)
            {
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
            }
        }

        /// <summary>
        /// Sends a full profile update with private=1. The other fields are copied from
        /// AuthUserHelper.Data, so the request restates the cached username, description, location
        /// and phone number.
        /// </summary>
        public async Task<bool> SetAccountPrivate()
        {
            try
            {
                var httpRequest =
                    new HttpRequestMessage(new HttpMethod("PUT"), App.ApiUrl + "users/" + AuthUserHelper.Data.userId);
                httpRequest.Headers.Add("User-Agent", "winphone/1.0");
                httpRequest.Headers.Add("X-Vine_Client", "winphone/1.0");
                //Get Session_Key: - Parsing Client Authenticated User Session ID
                httpRequest.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
                //String and Numeric Data Fields Parsing Section:
                string request = "username=" + WebUtility.UrlEncode(AuthUserHelper.Data.username)
                                 + "&description=" + WebUtility.UrlEncode(Convert.ToString(AuthUserHelper.Data.description))
                                 + "&location=" + WebUtility.UrlEncode(Convert.ToString(AuthUserHelper.Data.location))
                                 + "&phoneNumber=" + WebUtility.UrlEncode(Convert.ToString(AuthUserHelper.Data.phoneNumber))
                                 + "&private=1";

                // The body is form-encoded text. For example, a username of "a b" with an empty
                // description encodes as username=a+b&description=&location=... because
                // WebUtility.UrlEncode turns spaces into plus signs. A null cached field also ends
                // up as an empty value, since the null from Convert.ToString or UrlEncode becomes
                // nothing when concatenated.
                httpRequest.Content = new StringContent(request, Encoding.UTF8, "application/x-www-form-urlencoded");
                // The StringContent constructor above already set a media type that carries a
                // charset=utf-8 parameter; this line replaces that header with the bare media
                // type, so the request goes out without the charset parameter.
                httpRequest.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");

                var httpClient = new HttpClient();
                HttpResponseMessage httpResponseMessage = await httpClient.SendAsync(httpRequest);
                // Only an exact 200 OK counts as success. Any other status, including other 2xx
                // codes such as 204, returns false, just as a thrown exception does.
                if (httpResponseMessage.StatusCode == HttpStatusCode.OK)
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
        /// Mirrors SetAccountPrivate but sends private=0. It builds the same body from the cached
        /// profile and uses the same rule that only 200 OK yields true.
        /// </summary>
        public async Task<bool> SetAccountPublic()
        {
            try
            {
                var httpRequest =
                    new HttpRequestMessage(new HttpMethod("PUT"), App.ApiUrl + "users/" + AuthUserHelper.Data.userId);
                httpRequest.Headers.Add("User-Agent", "winphone/1.0");
                httpRequest.Headers.Add("X-Vine_Client", "winphone/1.0");
                //Get Session_Key: - Parsing Client Authenticated User Session ID
                httpRequest.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
                //String and Numeric Data Fields Parsing Section:
                string request = "username=" + WebUtility.UrlEncode(AuthUserHelper.Data.username)
                                 + "&description=" + WebUtility.UrlEncode(Convert.ToString(AuthUserHelper.Data.description))
                                 + "&location=" + WebUtility.UrlEncode(Convert.ToString(AuthUserHelper.Data.location))
                                 + "&phoneNumber=" + WebUtility.UrlEncode(Convert.ToString(AuthUserHelper.Data.phoneNumber))
                                 + "&private=0";

                httpRequest.Content = new StringContent(request, Encoding.UTF8, "application/x-www-form-urlencoded");
                httpRequest.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");

                var httpClient = new HttpClient();
                HttpResponseMessage httpResponseMessage = await httpClient.SendAsync(httpRequest);
                if (httpResponseMessage.StatusCode == HttpStatusCode.OK)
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
        /// Sends the new Description in place of the cached one and repeats the current private
        /// value from AuthUserHelper.Data, so this update does not change the account's privacy.
        /// That value is appended without URL encoding, in its default string form.
        /// </summary>
        public async Task<HttpResponseMessage> SetDescription(String Description)
        {
            try
            {
                var httpRequest =
                    new HttpRequestMessage(new HttpMethod("PUT"), App.ApiUrl + "users/" + AuthUserHelper.Data.userId);
                httpRequest.Headers.Add("User-Agent", "winphone/1.0");
                httpRequest.Headers.Add("X-Vine_Client", "winphone/1.0");
                //Get Session_Key: - Parsing Client Authenticated User Session ID
                httpRequest.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
                //String and Numeric Data Fields Parsing Section:
                string request = "username=" + WebUtility.UrlEncode(AuthUserHelper.Data.username)
                                 + "&description=" + WebUtility.UrlEncode(Description)
                                 + "&location=" + WebUtility.UrlEncode(Convert.ToString(AuthUserHelper.Data.location))
                                 + "&phoneNumber=" + WebUtility.UrlEncode(Convert.ToString(AuthUserHelper.Data.phoneNumber))
                                 + "&private=" + AuthUserHelper.Data.@private;

                // The content type is set the same way as in the privacy methods: the header built
                // by StringContent is replaced with the bare form media type.
                httpRequest.Content = new StringContent(request, Encoding.UTF8, "application/x-www-form-urlencoded");
                httpRequest.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");

                var httpClient = new HttpClient();
                HttpResponseMessage httpResponseMessage = await httpClient.SendAsync(httpRequest);
                // The raw server response is handed back for the caller to inspect. Nothing here
                // writes Description into AuthUserHelper.Data, and the other update methods build
                // their bodies from that data.
                return httpResponseMessage;
            }
            catch (Exception)
            {
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
            }
        }

        /// <summary>
        /// Same body layout as SetDescription, but PhoneNumber is substituted and the cached
        /// description is sent. A phone number such as "+1 555" is URL-encoded to %2B1+555, so the
        /// plus sign survives form decoding.
        /// </summary>
        public async Task<HttpResponseMessage> SetPhoneNumber(String PhoneNumber)
        {
            try
            {
                var httpRequest =
                    new HttpRequestMessage(new HttpMethod("PUT"), App.ApiUrl + "users/" + AuthUserHelper.Data.userId);
                httpRequest.Headers.Add("User-Agent", "winphone/1.0");
                httpRequest.Headers.Add("X-Vine_Client", "winphone/1.0");
                //Get Session_Key: - Parsing Client Authenticated User Session ID
                httpRequest.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
                //String and Numeric Data Fields Parsing Section:
                string request = "username=" + WebUtility.UrlEncode(AuthUserHelper.Data.username)
                                 + "&description=" + WebUtility.UrlEncode(Convert.ToString(AuthUserHelper.Data.description))
                                 + "&location=" + WebUtility.UrlEncode(Convert.ToString(AuthUserHelper.Data.location))
                                 + "&phoneNumber=" + WebUtility.UrlEncode(PhoneNumber)
                                 + "&private=" + AuthUserHelper.Data.@private;

                httpRequest.Content = new StringContent(request, Encoding.UTF8, "application/x-www-form-urlencoded");
                httpRequest.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");

                // Each call creates its own HttpClient, so no connection settings or headers are
                // shared between these methods.
                var httpClient = new HttpClient();
                HttpResponseMessage httpResponseMessage = await httpClient.SendAsync(httpRequest);
                return httpResponseMessage;
            }
            catch (Exception)
            {
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
            }
        }

        /// <summary>
        /// This is the only method here that sends an email field. It is added after the cached
        /// private value, and all other profile fields are repeated from AuthUserHelper.Data as in
        /// the other updates.
        /// </summary>
        public async Task<HttpResponseMessage> SetPEmail(String EmailId)
        {
            try
            {
                var httpRequest =
                    new HttpRequestMessage(new HttpMethod("PUT"), App.ApiUrl + "users/" + AuthUserHelper.Data.userId);
                httpRequest.Headers.Add("User-Agent", "winphone/1.0");
                httpRequest.Headers.Add("X-Vine_Client", "winphone/1.0");
                //Get Session_Key: - Parsing Client Authenticated User Session ID
                httpRequest.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
                //String and Numeric Data Fields Parsing Section:
                string request = "username=" + WebUtility.UrlEncode(AuthUserHelper.Data.username)
                                 + "&description=" + WebUtility.UrlEncode(Convert.ToString(AuthUserHelper.Data.description))
                                 + "&location=" + WebUtility.UrlEncode(Convert.ToString(AuthUserHelper.Data.location))
                                 + "&phoneNumber=" + WebUtility.UrlEncode(Convert.ToString(AuthUserHelper.Data.phoneNumber))
                                 + "&private=" + AuthUserHelper.Data.@private
                                 + "&email=" + WebUtility.UrlEncode(EmailId);

                httpRequest.Content = new StringContent(request, Encoding.UTF8, "application/x-www-form-urlencoded");
                httpRequest.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");

                var httpClient = new HttpClient();
                HttpResponseMessage httpResponseMessage = await httpClient.SendAsync(httpRequest);
                // The response is returned whatever its status, so the caller decides whether the
                // email change took effect. A thrown exception instead produces the locally built
                // 400 below.
                return httpResponseMessage;
            }
            catch (Exception)
            {
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
            }
        }
    }
}
