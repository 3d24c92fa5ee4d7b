/*
 * Two plain data classes with public settable properties and no logic: one holds a user's profile
 * details and counts, and the other wraps that record with a code, a success flag and an error
 * string.
 */
namespace Vine.UIModels
{
    public class UserInfoData
    {
        public int followerCount { get; set; }
        public int includePromoted { get; set; }
        public long userId { get; set; }
        /// <summary>
        /// The @ prefix lets the C# keyword private serve as this property's name.
        /// </summary>
        public int @private { get; set; }
        public int likeCount { get; set; }
        public string edition { get; set; }
        public int postCount { get; set; }
        public int explicitContent { get; set; }
        public int blocked { get; set; }
        public int verified { get; set; }
        public string avatarUrl { get; set; }
        public int authoredPostCount { get; set; }
        /// <summary>
        /// Typed as object, so it can hold a value of any type, or null.
        /// </summary>
        public object phoneNumber { get; set; }
        public object location { get; set; }
        public int facebookConnected { get; set; }
        public string email { get; set; }
        public string username { get; set; }
        public object description { get; set; }
        public int followingCount { get; set; }
        public int twitterConnected { get; set; }
        public int blocking { get; set; }
        public object twitterId { get; set; }
        public int following { get; set; }
        public int repostsEnabled { get; set; }
    }

    public class UserInfoRootObject
    {
        public string code { get; set; }
        /// <summary>
        /// Defaults to null, like the string properties, until something assigns it.
        /// </summary>
        public UserInfoData data { get; set; }
        public bool success { get; set; }
        public string error { get; set; }
    }
}
