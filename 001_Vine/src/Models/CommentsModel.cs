/*
 * Posts a user's comment to a post through the app's HTTP API and declares plain data classes for
 * a comments response. AddComment builds the endpoint from App.ApiUrl and the post id, and adds
 * session headers taken from AuthUserHelper.Data. It sends a form-encoded body holding the user id
 * and the escaped comment text, then hands the raw response back for the caller to check. Any
 * exception is turned into a 400 response instead of being thrown. CommentRootObject wraps
 * CommentData, which holds a count and a list of CommentRecord entries, each carrying a nested
 * CommentUser.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Vine.Models
{
    public class CommentsModel
    {
        /// <summary>
        /// AuthUserHelper.Data must be set before calling. If it is null, the exception is caught
        /// and reported as BadRequest. Post_id is joined unescaped, so "123" gives ApiUrl +
        /// "posts/123/comments".
        /// </summary>
        public async Task<HttpResponseMessage> AddComment(string CommentText, string Post_id)
        {

            try
            {
                string url = App.ApiUrl + "posts/" + Post_id + "/comments";

                //create a new request message & specify the request method
                var message = new HttpRequestMessage(HttpMethod.Post, url);

                message.Headers.Add("User-Agent", "winphone/1.0");

                // add the standard Vine headers into the request message
                message.Headers.Add("X-Vine_Client", "winphone/1.0");
                message.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);

                //Create the POST data string for the HTTP POST
                string sPostData = "userId=" + AuthUserHelper.Data.userId + "&comment=" + Uri.EscapeDataString(CommentText ?? string.Empty);
                var content = new StringContent(sPostData, Encoding.UTF8, "application/x-www-form-urlencoded");
                // Replacing ContentType with a bare media type drops the charset parameter that
                // StringContent added, but the body bytes are still UTF-8.
                content.Headers.ContentType = new
                System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                message.Content = content;

                HttpClient client = new HttpClient();
                // Error status codes come back as a normal response. Exceptions thrown during the
                // send fall into the catch below.
                HttpResponseMessage response = await client.SendAsync(message);
                return response;
            }
            catch (Exception)
            {
                // Every caught failure becomes an empty 400, so callers cannot tell a local or
                // network error from a server rejection by status alone.
                return new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest);
            }
        }
        
    }

    public class CommentUser
    {
        public string username { get; set; }
        public int verified { get; set; }
        public string description { get; set; }
        public string avatarUrl { get; set; }
        public object userId { get; set; }
        public int @private { get; set; }
        public string location { get; set; }
        public object explicitContent { get; set; }
        public int unflaggable { get; set; }
    }

    public class CommentRecord
    {
        public string comment { get; set; }
        public string username { get; set; }
        public int verified { get; set; }
        public string created { get; set; }
        public string locale { get; set; }
        public string avatarUrl { get; set; }
        /// <summary>
        /// Ids are typed object, so callers must convert them before comparing or formatting.
        /// </summary>
        public object userId { get; set; }
        public string modified { get; set; }
        public List<object> entities { get; set; }
        public string location { get; set; }
        public object commentId { get; set; }
        public object postId { get; set; }
        public string created_time_display { get; set; }
        public CommentUser user { get; set; }
    }

    public class CommentData
    {
        public int count { get; set; }
        public List<CommentRecord> records { get; set; }
    }

    public class CommentRootObject
    {
        public string code { get; set; }
        public CommentData data { get; set; }
        public bool success { get; set; }
        public string error { get; set; }
    }
}
