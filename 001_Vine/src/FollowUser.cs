/*
 * Defines a nested holder for a paged list of follow records. FollowRootObject carries a code, a
 * success flag and an error string next to a FollowData. FollowData holds count, size, anchor,
 * anchorStr, nextPage and previousPage beside its list of FollowRecord. Each FollowRecord may nest
 * a FollowUser, which carries only the private flag. None of these types has behavior or change
 * notification.
 */
using System;
using System.Collections.Generic;

namespace Vine
{
    #region Follow

    #region Follow Object
    public class FollowUser
    {
        public int @private
        {
            get;
            set;
        }
    }

    public class FollowRecord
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
        public int following
        {
            get;
            set;
        }
        public int blocked
        {
            get;
            set;
        }
        /// <summary>
        /// userId is typed object, so it holds whatever value is assigned, unlike the long used by
        /// FindDatum.userId.
        /// </summary>
        public object userId
        {
            get;
            set;
        }
        public FollowUser user
        {
            get;
            set;
        }
    }

    public class FollowData
    {
        public int count
        {
            get;
            set;
        }
        public List<FollowRecord> records
        {
            get;
            set;
        }
        /// <summary>
        /// nextPage and previousPage are typed object, so nothing here constrains the value they
        /// hold.
        /// </summary>
        public object nextPage
        {
            get;
            set;
        }
        public int size
        {
            get;
            set;
        }
        public string anchorStr
        {
            get;
            set;
        }
        public object previousPage
        {
            get;
            set;
        }
        public int anchor
        {
            get;
            set;
        }
    }

    public class FollowRootObject
    {
        public string code
        {
            get;
            set;
        }
        public FollowData data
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
