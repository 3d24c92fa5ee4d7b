/*
 * Models for a find-friends response. FindFriendRootObject wraps a status envelope around a list
 * of FindFriendDatum entries, and each entry may carry a nested FindFriendUser. FindFriendDatum
 * raises PropertyChanged for three properties: following, IsActive and IconImage. Changing any of
 * them notifies listeners such as data bindings.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Http;

namespace Vine.Models
{
    public class FindFriendUser
    {
        public string username { get; set; }


        public int verified { get; set; }
        public string description { get; set; }
        public string avatarUrl { get; set; }
        public int notPorn { get; set; }
        /// <summary>
        /// Typed as object here, while FindFriendDatum.userId is a long, so code reading this value
        /// has to convert it.
        /// </summary>
        public object userId { get; set; }
        /// <summary>
        /// The @ prefix lets the C# keyword serve as the property name; the property is still named
        /// private.
        /// </summary>
        public int @private { get; set; }
        public int flags { get; set; }
        public string location { get; set; }
        public object explicitContent { get; set; }
        public int unflaggable { get; set; }
    }

    /// <summary>
    /// Only following, IsActive and IconImage raise notifications; changes to the auto-properties
    /// and to user go unannounced.
    /// </summary>
    public class FindFriendDatum : INotifyPropertyChanged
    {
        #region status

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event field is null, so nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Backing store for following; it starts at 0 until set.
        /// </summary>
        private int _following;

        public string username { get; set; }
        public int verified { get; set; }
        public string location { get; set; }
        public int followRequested { get; set; }
        public string avatarUrl { get; set; }
        public int blocked { get; set; }
        public long userId { get; set; }


        public int following
        {
            get
            {
                return _following;
            }

            set
            {
                // Equal values are ignored, so setting following to 1 when it is already 1 raises
                // no event.
                if (value != _following)
                {
                    _following = value;
                    OnPropertyChanged("following");
                }
            }
        }

        /// <summary>
        /// Starts false; it notifies only on a real change, as following does.
        /// </summary>
        private bool _isActive;
        public bool IsActive
        {

            get
            {
                return _isActive;
            }

            set
            {
                if (value != _isActive)
                {
                    _isActive = value;
                    OnPropertyChanged("IsActive");
                }
            }
        }

        private string _iconimage;
        public string IconImage
        {

            get
            {
                return _iconimage;
            }

            set
            {
                // Strings are compared by value, so assigning an equal string raises no event.
                if (value != _iconimage)
                {
                    _iconimage = value;
                    OnPropertyChanged("IconImage");
                }
            }
        }
        #endregion

        /// <summary>
        /// The nested user object is a plain property with no change notification.
        /// </summary>
        public FindFriendUser user { get; set; }
    }


    /// <summary>
    /// Envelope around the entries: success and error report the call's outcome, and data holds the
    /// list.
    /// </summary>
    public class FindFriendRootObject
    {
        public string code { get; set; }
        public List<FindFriendDatum> data { get; set; }
        public bool success { get; set; }
        public string error { get; set; }
    }
}
