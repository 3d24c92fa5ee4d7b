/*
 * Sends authenticated GET and DELETE requests for media items, single posts and the signed-in
 * user's notifications, and turns post timestamps into relative-time labels. Each request method
 * builds its own message with the same client headers, including the session key read from
 * AuthUserHelper.Data, so that data must be set before any call. Any exception inside a request
 * method becomes an empty BadRequest response, or false for deletes, so callers learn of errors
 * only through the status. GetDate gives long phrases and GetCommentDate gives terse unit
 * suffixes, and both use the same thresholds.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Vine.Models
{
    public class MediaDataModel
    {
        /// <summary>
        /// The url is used as given, with no App.ApiUrl prefix; because the HttpClient has no base
        /// address, a relative url throws inside SendAsync and comes back as BadRequest.
        /// </summary>
        public async Task<HttpResponseMessage> GetMediaItems(string url)
        {
            try
            {
                var httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, url);
                httpRequestMessage.Headers.Add("User-Agent", "winphone/1.0");
                httpRequestMessage.Headers.Add("X-Vine_Client", "winphone/1.0");
                // Any exception here, including one from reading AuthUserHelper.Data, is caught
                // below and turns into a BadRequest response.
                httpRequestMessage.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);

                var client = new HttpClient();
                // The response is returned without reading its body, so the caller reads its
                // content and owns it.
                HttpResponseMessage response = await client.SendAsync(httpRequestMessage);
                return response;
            }
            catch (Exception ex)
            {
                // Exceptions are not rethrown: the caller gets an empty 400 response and must
                // check the status code rather than catch.
                return new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest);
            }

        }

        /// <summary>
        /// Deletes one of the signed-in user's posts; true only when the service answers 200.
        /// </summary>
        public async Task<bool> DeletePost(string PostId)
        {
            try
            {
                var httpRequestMessage = new HttpRequestMessage(HttpMethod.Delete, App.ApiUrl + "posts/" + PostId);
                httpRequestMessage.Headers.Add("User-Agent", "winphone/1.0");
                httpRequestMessage.Headers.Add("X-Vine_Client", "winphone/1.0");
                httpRequestMessage.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);

                var client = new HttpClient();
                HttpResponseMessage response = await client.SendAsync(httpRequestMessage);
                // Any status other than 200 reports false, including other success codes such as
                // 204, which is the same result as a thrown exception.
                return response.StatusCode == System.Net.HttpStatusCode.OK;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public async Task<HttpResponseMessage> GetSingleMedia(long PostId)
        {
            try
            {
                // The numeric id becomes the last path segment, e.g. 42 gives App.ApiUrl +
                // "timelines/posts/42".
                var httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, App.ApiUrl + "timelines/posts/" + PostId);
                httpRequestMessage.Headers.Add("User-Agent", "winphone/1.0");
                httpRequestMessage.Headers.Add("X-Vine_Client", "winphone/1.0");
                httpRequestMessage.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);

                var client = new HttpClient();
                HttpResponseMessage response = await client.SendAsync(httpRequestMessage);
                return response;
            }
            catch (Exception ex)
            {
                return new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest);
            }
        }

        public async Task<HttpResponseMessage> GetNotifications()
        {
            try
            {
                // The path uses the signed-in user's own id from AuthUserHelper.Data, so only that
                // user's notifications are requested.
                var httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, App.ApiUrl + "users/" + AuthUserHelper.Data.userId + "/notifications");
                httpRequestMessage.Headers.Add("User-Agent", "winphone/1.0");
                httpRequestMessage.Headers.Add("X-Vine_Client", "winphone/1.0");
                httpRequestMessage.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);

                var client = new HttpClient();
                HttpResponseMessage response = await client.SendAsync(httpRequestMessage);
                return response;
            }
            catch (Exception ex)
            {
                return new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest);
            }

        }

        /// <summary>
        /// dt is compared with DateTime.UtcNow by raw ticks, so it must already be in UTC or the
        /// label is off by the zone offset; Duration() makes the span positive, so a future time
        /// reads the same as a past one.
        /// </summary>
        public string GetDate(DateTime dt)
        {
            try
            {
                var span = new TimeSpan(DateTime.UtcNow.Ticks - dt.Ticks).Duration();
                var seconds = Math.Abs(span.TotalSeconds);

                if (seconds < 0)
                {
                    return "not yet";
                }
                if (seconds < 60)
                {
                    // Under a minute span.Seconds is shown, e.g. 1 gives "one second ago" and 0
                    // gives "0 seconds ago".
                    return span.Seconds == 1 ? "one second ago" : span.Seconds + " seconds ago";
                }
                if (seconds < 120)
                {
                    return "a minute ago";
                }
                // From 2 to 45 minutes span.Minutes is shown, e.g. 600 seconds gives "10 minutes
                // ago"; 45 to 90 minutes collapses to an hour.
                if (seconds < 2700) // 45 * 60
                {
                    return span.Minutes + " minutes ago";
                }
                if (seconds < 5400) // 90 * 60
                {
                    return "an hour ago";
                }
                if (seconds < 86400) // 24 * 60 * 60
                {
                    // span.Hours is the hour component, e.g. 5 hours gives "5 hours ago"; 24 to 48
                    // hours reads as yesterday.
                    return span.Hours + " hours ago";
                }
                if (seconds < 172800) // 48 * 60 * 60
                {
                    return "yesterday";
                }
                if (seconds < 2592000) // 30 * 24 * 60 * 60
                {
                    return span.Days + " days ago";
                }
                if (seconds < 31104000) // 12 * 30 * 24 * 60 * 60
                {
                    // Months count as 30 days and are floored, e.g. 75 days gives 2 months, while
                    // 30 to 59 days gives "one month ago".
                    var months = Convert.ToInt32(Math.Floor((double)span.Days / 30));
                    return months <= 1 ? "one month ago" : months + " months ago";
                }
                // Past 360 days years count as 365 days and are floored, so anything from 360 to
                // 729 days reads "one year ago".
                var years = Convert.ToInt32(Math.Floor((double)span.Days / 365));
                return years <= 1 ? "one year ago" : years + " years ago";
            }
            catch (Exception ex)
            {
                // On failure an empty string is returned, so callers always receive a string.
                return "";
            }
        }

        /// <summary>
        /// Short form of GetDate with the same UTC assumption and thresholds, but everything under
        /// two minutes is " 1 m" with a leading space and 24 to 48 hours gives "2 d".
        /// </summary>
        public string GetCommentDate(DateTime dt)
        {
            try
            {
                var span = new TimeSpan(DateTime.UtcNow.Ticks - dt.Ticks).Duration();
                var seconds = Math.Abs(span.TotalSeconds);

                if (seconds < 0)
                {
                    return "";
                }
                if (seconds < 120)
                {
                    return " 1 m";
                }

                if (seconds < 2700) // 45 * 60
                {
                    return span.Minutes + " m";
                }

                if (seconds < 5400) // 90 * 60
                {
                    return "1 h";
                }

                if (seconds < 86400) // 24 * 60 * 60
                {
                    return span.Hours + " h";
                }

                if (seconds < 172800) // 48 * 60 * 60
                {
                    return "2 d";
                }

                if (seconds < 2592000) // 30 * 24 * 60 * 60
                {
                    return span.Days + " d";
                }

                if (seconds < 31104000) // 12 * 30 * 24 * 60 * 60
                {
                    // M counts 30-day months and y counts 365-day years, both floored and raised
                    // to at least 1, e.g. 400 days gives "1 y".
                    var months = Convert.ToInt32(Math.Floor((double)span.Days / 30));
                    return months <= 1 ? "1 M" : months + " M";
                }

                var years = Convert.ToInt32(Math.Floor((double)span.Days / 365));
                return years <= 1 ? "1 y" : years + " y";
            }
            catch (Exception ex)
            {
                return "";
            }
        }

    }
}
