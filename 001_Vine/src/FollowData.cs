/*
 * Defines three nested data holders: FindRootObject carries a code, a success flag and an error
 * string next to a list of FindDatum entries, and each FindDatum may nest a FindUser. FindUser and
 * FindRootObject only hold auto-properties. FindDatum alone implements INotifyPropertyChanged, and
 * only its following, IsActive and IconImage setters raise the event. A bound view therefore
 * refreshes when one of those three changes, while changes to any other property go unnoticed
 * until it rebinds.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Vine
{
    #region Find
    #region FindObject
    public class FindUser
    {
        public string username
        {
            get;
            set;
        }
        public int verified
        {
            get;
            set;
        }
        public string description
        {
            get;
            set;
        }
        public string avatarUrl
        {
            get;
            set;
        }
        public object userId
        {
            get;
            set;
        }
        public int @private
        {
            get;
            set;
        }
        public string location
        {
            get;
            set;
        }
        public string explicitContent
        {
            get;
            set;
        }
        public int unflaggable
        {
            get;
            set;
        }
    }

    public class FindDatum : System.ComponentModel.INotifyPropertyChanged
    {
        #region Notify Changed
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies PropertyChanged into a local before the null test, so a handler removed on
        /// another thread between the test and the call cannot cause a NullReferenceException.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        #endregion

        public string username
        {
            get;
            set;
        }
        public int verified
        {
            get;
            set;
        }

        public string location
        {
            get;
            set;
        }
        public int followRequested
        {
            get;
            set;
        }
        public string avatarUrl
        {
            get;
            set;
        }

        private int _following;
        public int following
        {
            get { return _following; }
            set
            {
                // Equal values raise nothing, so setting following to its current value triggers
                // no rebinding.
                if (value != _following)
                {
                    this._following = value;
                    OnPropertyChanged("following");
                }
            }
        }
        public int blocked
        {
            get;
            set;
        }
        /// <summary>
        /// userId is a long here, while FindUser.userId is an object, so the two can hold
        /// differently typed ids.
        /// </summary>
        public long userId
        {
            get;
            set;
        }
        public FindUser user
        {
            get;
            set;
        }

        private bool _isActive;
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                if (value != _isActive)
                {
                    this._isActive = value;
                    OnPropertyChanged("IsActive");
                }
            }
        }

        private string _iconimage;
        public string IconImage
        {
            get { return _iconimage; }
            set
            {
                // Strings compare by value here, so assigning an equal string held in a different
                // instance raises no event.
                if (value != _iconimage)
                {
                    this._iconimage = value;
                    OnPropertyChanged("IconImage");
                }
            }
        }
    }

    public class FindRootObject
    {
        public string code
        {
            get;
            set;
        }
        public List<FindDatum> data
        {
            get;
            set;
        }
        public bool success
        {
            get;
            set;
        }
        public string error
        {
            get;
            set;
        }
    }
    #endregion
    #endregion
}
