using System.Collections.Generic;
using System.Net.Http;

namespace Vine.Models
{
    /// <summary>
    /// One user in search results; unlike FindFriendDatum, it raises no change notifications.
    /// </summary>
    public class SearchUserRecord
    {
        public string username { get; set; }
        public int verified { get; set; }
        public string description { get; set; }
        public int followRequested { get; set; }
        public string avatarUrl { get; set; }
        /// <summary>
        /// userId is typed as object, so readers must convert it.
        /// </summary>
        public object userId { get; set; }
        public int @private { get; set; }
        public string location { get; set; }
        public int following { get; set; }

        public int blocked { get; set; }
    }

    /// <summary>
    /// count is a separate field from the length of records.
    /// </summary>
    public class SearchUserData
    {
        public int count { get; set; }
        public List<SearchUserRecord> records { get; set; }
    }

    /// <summary>
    /// Envelope around user search results.
    /// </summary>
    public class SearchUserRootObject
    {
        public string code { get; set; }
        public SearchUserData data { get; set; }
        public bool success { get; set; }
        public string error { get; set; }
    }
}
