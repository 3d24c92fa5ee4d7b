/*
 * Data shapes for a media feed and for notifications: each root object carries a code, a success
 * flag, error text and a data payload, and each payload holds a count plus a list of records.
 * MediaDataItem is the feed entry; beside the fields that mirror the post it has display
 * properties for like and comment counts, liked state, time text, like visibility and the user's
 * own repost id, which raise PropertyChanged when they change so bound views follow updates.
 * NotificationsRecord also mixes source fields with final_ display text, but it implements no
 * change notice, so its values must be set before a view reads them.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Windows.UI.Xaml;
using Callisto.Controls;
using System.ComponentModel;


namespace Vine.Models
{
    public class User
    {
        /// <summary>
        /// The @ prefix lets the reserved word private serve as the property name.
        /// </summary>
        public int @private { get; set; }
    }

    public class Record2
    {
        public string username { get; set; }
        public int verified { get; set; }
        public string created { get; set; }
        public string locale { get; set; }
        /// <summary>
        /// Typed as object, so the id keeps whatever value it is assigned and must be converted
        /// before numeric use.
        /// </summary>
        public object userId { get; set; }
        public User user { get; set; }
        public object postId { get; set; }
        public object likeId { get; set; }
    }

    public class Likes
    {
        public int count { get; set; }
        /// <summary>
        /// count is stored separately from records, and nothing here keeps the two equal.
        /// </summary>
        public List<Record2> records { get; set; }
    }

    public class User2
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

    public class Repost
    {
        public string username { get; set; }
        public int verified { get; set; }
        public string created { get; set; }
        public object repostId { get; set; }
        public string avatarUrl { get; set; }
        public object userId { get; set; }
        public User2 user { get; set; }
        public int promoted { get; set; }
        public object postId { get; set; }
    }

    public class User3
    {
        public int @private { get; set; }
    }

    public class Record3
    {
        public string comment { get; set; }
        public string username { get; set; }
        public int verified { get; set; }
        public string created { get; set; }
        public string locale { get; set; }
        public object userId { get; set; }
        public string modified { get; set; }
        public List<object> entities { get; set; }
        public User3 user { get; set; }
        public object commentId { get; set; }
        public object postId { get; set; }
    }

    public class Comments
    {
        public int count { get; set; }
        public List<Record3> records { get; set; }
    }

  

    public class Reposts
    {
        public int count { get; set; }
        /// <summary>
        /// Repost records stay untyped objects, unlike the typed records in Likes and Comments.
        /// </summary>
        public List<object> records { get; set; }
    }

    public class MediaDataItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The event is copied to a local first, so a handler removed on another thread between the
        /// null check and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public string foursquareVenueId { get; set; }
        public string userId { get; set; }
        public int private1 { get; set; }
        public int promoted { get; set; }
        public Likes likes { get; set; }
        public string thumbnailUrl { get; set; }
        public int explicitContent { get; set; }
        public Repost repost { get; set; }
        public int verified { get; set; }
        public string avatarUrl { get; set; }
        public Comments comments { get; set; }
        public List<object> entities { get; set; }
        public string videoLowURL { get; set; }
        public string username { get; set; }
        public string description { get; set; }
        public List<object> tags { get; set; }
        /// <summary>
        /// postId is text here while GetSingleMedia takes a long, so callers must convert between
        /// the two.
        /// </summary>
        public string postId { get; set; }
        public string videoUrl { get; set; }
        /// <summary>
        /// created is kept as text; GetDate takes a DateTime, so this value must be parsed before
        /// it can give a relative label.
        /// </summary>
        public string created { get; set; }
        public string shareUrl { get; set; }
        public Reposts reposts { get; set; }
        public string venueCategoryId { get; set; }
        public string venueName { get; set; }
        public string venueCategoryShortName { get; set; }
        public string venueCountryCode { get; set; }
        public string venueState { get; set; }
        public string venueAddress { get; set; }
        public string venueCategoryIconUrl { get; set; }
        public string venueCity { get; set; }
        private string _final_like_count;

        public string ad_image { get; set; }
        /// <summary>
        /// The setter notifies only when the new text differs by ordinal string comparison, so
        /// assigning the same value twice raises one event.
        /// </summary>
        public string final_like_count
        {
            get
            {
                return _final_like_count;
            }
            set
            {
                if(value != _final_like_count)
                {
                    _final_like_count = value;
                    OnPropertyChanged("final_like_count");
                }
            }
        }

        private string _final_comment_count;
        public string final_comment_count
        {
            get
            {
                return _final_comment_count;
            }
            set
            {
                if (value != _final_comment_count)
                {
                    _final_comment_count = value;
                    OnPropertyChanged("final_comment_count");
                }
            }
        }

        private long _myRepostId; 
        /// <summary>
        /// Starts at 0 until a value is set, and notifies only when the id actually changes.
        /// </summary>
        public long myRepostId
        {
            get
            {
                return _myRepostId;
            }
            set
            {
                if (value != _myRepostId)
                {
                    _myRepostId = value;
                    OnPropertyChanged("myRepostId");
                }
            }
        }

        private int _liked;
        /// <summary>
        /// liked is an int flag; the setter notifies on any change, e.g. from 0 to 1.
        /// </summary>
        public int liked
        {
            get
            {
                return _liked;
            }
            set
            {
                if (value != _liked)
                {
                    _liked = value;
                    OnPropertyChanged("liked");
                }
            }
        }

        private string _created_time_display;
        public string created_time_display
        {
            get
            {
                return _created_time_display;
            }
            set
            {
                if (value != _created_time_display)
                {
                    _created_time_display = value;
                    OnPropertyChanged("created_time_display");
                }
            }
        }

        private Visibility _is_like_visible;
        /// <summary>
        /// Defaults to Visible, the enum's zero value, until a value is assigned.
        /// </summary>
        public Visibility is_like_visible
        {
            get
            {
                return _is_like_visible;
            }
            set
            {
                if (value != _is_like_visible)
                {
                    _is_like_visible = value;
                    OnPropertyChanged("is_like_visible");
                }
            }
        }
    }

    public class MediaData
    {
        /// <summary>
        /// count is a separate number from records and is not checked against the list length.
        /// </summary>
        public int count { get; set; }
        public List<MediaDataItem> records { get; set; }
    }

    public class MediaDataRootObject
    {
        public string code { get; set; }
        public MediaData data { get; set; }
        public bool success { get; set; }
        public string error { get; set; }
    }

    public class NotificationsEntity
    {
        public string type { get; set; }
        /// <summary>
        /// range is a plain int list; no length is enforced here.
        /// </summary>
        public List<int> range { get; set; }
        public string link { get; set; }
        public object id { get; set; }
        public string title { get; set; }
    }

    public class NotificationsRecord
    {
        public string body { get; set; }
        public long displayUserId { get; set; }
        public string thumbnailUrl { get; set; }
        public int verified { get; set; }
        public List<NotificationsEntity> entities { get; set; }
        public string avatarUrl { get; set; }
        public int notificationTypeId { get; set; }
        public string created { get; set; }
        public long userId { get; set; }
        public int @private { get; set; }
        public string displayAvatarUrl { get; set; }
        public long postAuthorId { get; set; }
        public long notificationId { get; set; }
        public string postAuthorUsername { get; set; }
        /// <summary>
        /// Ids in notifications are typed long, unlike the object-typed ids in the feed types.
        /// </summary>
        public long postId { get; set; }

        //notifications
        public string final_user { get; set; }
        /// <summary>
        /// final_time holds display text, not a DateTime, and nothing in this type derives it from
        /// created.
        /// </summary>
        public string final_time { get; set; }
        public string final_main_text { get; set; }
        public string final_comment_text { get; set; }

        /// <summary>
        /// Defaults to Visible until set, because Visible is the enum's zero value.
        /// </summary>
        public Visibility MediaVisibility { get; set; }
    }
    public class NotificationsData
    {
        public int count { get; set; }
        public List<NotificationsRecord> records { get; set; }
        /// <summary>
        /// nextPage and previousPage are object-typed, so they hold whatever value is assigned,
        /// including null.
        /// </summary>
        public object nextPage { get; set; }
        public int size { get; set; }
        public string anchorStr { get; set; }
        public object previousPage { get; set; }
        public int anchor { get; set; }
    }

    public class NotificationsRootObject
    {
        public string code { get; set; }
        public NotificationsData data { get; set; }
        public bool success { get; set; }
        public string error { get; set; }
    }

    public class NotificationsCountRootObject
    {
        public string code { get; set; }
        /// <summary>
        /// Unlike the other root objects, data is a bare int rather than a payload object.
        /// </summary>
        public int data { get; set; }
        public bool success { get; set; }
        public string error { get; set; }
    }
}
