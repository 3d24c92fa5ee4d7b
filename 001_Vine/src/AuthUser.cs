/*
 * Defines a plain data class that XmlSerializer can read and write. It holds a user's profile
 * counters, account flags, linked-account details and session values. Each property becomes a
 * child element named after the property, under an AuthUserData root. The class has no behaviour
 * of its own, so every value stays at zero or null until it is set or deserialized.
 */
using System;
using System.Xml.Serialization;

namespace Vine
{
    /// <summary>
    /// Overrides the default root name, so serialized documents use AuthUserData rather than
    /// AuthUser, and deserialization expects that root element.
    /// </summary>
    [XmlRoot("AuthUserData")]
    public class AuthUser
    {
        [XmlElement]
        public Int32 followerCount { get; set; }

        [XmlElement]
        public Int32 includePromoted { get; set; } 

        [XmlElement]
        public Int64 userId { get; set; } 

        /// <summary>
        /// The @ lets the keyword serve as an identifier; the element name comes from the member
        /// name without the prefix, so it reads and writes an element called private.
        /// </summary>
        [XmlElement]
        public Int32 @private { get; set; } 

        [XmlElement]
        public Int32 likeCount { get; set; } 

        [XmlElement]
        public string edition { get; set; } 

        [XmlElement]
        public Int32 postCount { get; set; } 

        [XmlElement]
        public Int32 explicitContent { get; set; } 

        [XmlElement]
        public Int32 blocked { get; set; } 

        [XmlElement]
        public Int32 verified { get; set; } 

        [XmlElement]
        public string avatarUrl { get; set; } 

        [XmlElement]
        public Int32 authoredPostCount { get; set; } 

        /// <summary>
        /// Typed as object, so this class fixes no content type for the element, unlike the Int32
        /// and string properties.
        /// </summary>
        [XmlElement]
        public object phoneNumber { get; set; } 

        [XmlElement]
        public object location { get; set; } 

        [XmlElement]
        public Int32 facebookConnected { get; set; } 

        [XmlElement]
        public string email { get; set; } 

        [XmlElement]
        public string username { get; set; } 

        [XmlElement]
        public object description { get; set; } 

        [XmlElement]
        public Int32 followingCount { get; set; } 

        [XmlElement]
        public Int32 twitterConnected { get; set; } 

        [XmlElement]
        public Int32 blocking { get; set; } 

        [XmlElement]
        public object twitterId { get; set; } 

        [XmlElement]
        public Int32 following { get; set; } 

        [XmlElement]
        public Int32 repostsEnabled { get; set; } 

        [XmlElement]
        public string session_key { get; set; } 

        [XmlElement]
        public string account_type { get; set; } 

        [XmlElement]
        public string twit_id { get; set; } 

        [XmlElement]
        public string twit_token { get; set; } 

        [XmlElement]
        public string twit_secret { get; set; } 

        [XmlElement]
        public string twit_name { get; set; } 

        [XmlElement]
        public string device_id { get; set; } 
    }
}
