using System.Collections.Generic;
using System.Net.Http;

namespace Vine.Models
{
    public class TagRecord
    {
        /// <summary>
        /// Declared as object, so no numeric type is assumed for the id.
        /// </summary>
        public object tagId { get; set; }
        public string tag { get; set; }
        public string finaltag { get; set; }
    }

    public class TagData
    {
        /// <summary>
        /// count is read from the reply, not derived from records.
        /// </summary>
        public int count { get; set; }
        public List<TagRecord> records { get; set; }
    }

    public class TagRootObject
    {
        public string code { get; set; }
        public TagData data { get; set; }
        public bool success { get; set; }
        public string error { get; set; }
    }
}
