using System.Net.Http;

namespace Vine.Models
{
    public class RepostData
    {
        public long repostId { get; set; }
        public long postId { get; set; }
        public string created { get; set; }
    }

    /// <summary>
    /// Reply shape for a repost call; created is kept as raw text, not parsed into a date.
    /// </summary>
    public class RepostRootObject
    {
        public string code { get; set; }
        public RepostData data { get; set; }
        public bool success { get; set; }
        public string error { get; set; }
    }
}
