/*
 * Holds OAuth request settings: endpoint URLs, the protocol version and signature method, and byte
 * arrays from which consumer and signup credentials are derived. Each credential property turns
 * its array into a string with TransformBytesToString on first read and keeps that string in a
 * static field, so later reads return the cached value without recomputing it.
 */
using System.Linq;
using System.Text;

namespace Vine.Classes
{
    public class OAuthConstants
    {
        public static byte[] VineKey = new byte[] { /* KEY_PLACEHOLDER */ };
        public static byte[] VineKey1 = new byte[] { /* KEY_PLACEHOLDER */ };
        public static byte[] cKey = new byte[] { /* KEY_PLACEHOLDER */ };
        public static byte[] cSec = new byte[] { /* SECRET_PLACEHOLDER */ };
        public static byte[] scKey = new byte[] { /* KEY_PLACEHOLDER */ };
        public static byte[] scSec = new byte[] { /* SECRET_PLACEHOLDER */ };
        public static byte[] suKey = new byte[] { /* KEY_PLACEHOLDER */ };
        public static byte[] suSec = new byte[] { /* SECRET_PLACEHOLDER */ };
        /// <summary>
        /// These URLs are built by the static initializer, so they hold App.TwitterUrl as it was
        /// when the class was first used; a later change to it does not reach them.
        /// </summary>
        public static string OAUTH_REQUEST_URL = App.TwitterUrl + "oauth/request_token";
        public static string OAUTH_AUTHORIZE_URL = App.TwitterUrl + "oauth/authorize";
        public static string OAUTH_AUTHENTICATE_URL = App.TwitterUrl + "oauth/authenticate";
        public static string OAUTH_ACCESS_URL = App.TwitterUrl + "oauth/access_token";
        static string _oauth_consumer_key = null;
        public static string OAUTH_CONSUMER_KEY
        {
            get
            {
                // Uses VineKey1 with offset 21; a null field means the value has not been derived
                // yet.
                if (_oauth_consumer_key == null) _oauth_consumer_key = TransformBytesToString(VineKey1, 21);
                return _oauth_consumer_key;
            }
        }
        static string _oauth_consumer_secret = null;
        public static string OAUTH_CONSUMER_SECRET
        {
            get
            {
                if (_oauth_consumer_secret == null) _oauth_consumer_secret = TransformBytesToString(cSec, 5);
                return _oauth_consumer_secret;
            }
        }
        public static string OAUTH_VERSION = "1.0";
        public static string OAUTH_SIGNATURE_METHOD = "HMAC-SHA1";

        static string _signup_oauth_consumer_key = null;
        public static string SIGNUP_OAUTH_CONSUMER_KEY
        {
            get
            {
                // The signup consumer key and secret share offset 56, and the signup user key and
                // secret below share offset 91.
                if (_signup_oauth_consumer_key == null) _signup_oauth_consumer_key = TransformBytesToString(scKey, 56);
                return _signup_oauth_consumer_key;
            }
        }

        static string _signup_oauth_consumer_secret = null;
        public static string SIGNUP_OAUTH_CONSUMER_SECRET
        {
            get
            {
                if (_signup_oauth_consumer_secret == null) _signup_oauth_consumer_secret = TransformBytesToString(scSec, 56);
                return _signup_oauth_consumer_secret;
            }
        }


        static string _signup_oauth_user_key = null;
        public static string SIGNUP_OAUTH_USER_KEY
        {
            get
            {
                if (_signup_oauth_user_key == null) _signup_oauth_user_key = TransformBytesToString(suKey, 91);
                return _signup_oauth_user_key;
            }
        }
        static string _signup_oauth_user_secret = null;
        public static string SIGNUP_OAUTH_USER_SECRET
        {
            get
            {
                if (_signup_oauth_user_secret == null) _signup_oauth_user_secret = TransformBytesToString(suSec, 91);
                return _signup_oauth_user_secret;
            }
        }
        /// <summary>
        /// Subtracts the offset from every byte and appends each result as a char, so byte 100 with
        /// offset 21 gives char 79, 'O'. An empty array gives an empty string.
        /// </summary>
        public static string TransformBytesToString(byte[] input, byte offset)
        {
            StringBuilder sb = new StringBuilder();
            // The subtraction yields an int, so a byte below the offset wraps when cast to char,
            // as 3 - 5 becomes U+FFFE.
            foreach (byte b in input)
                sb.Append((char)(b - offset));
            return sb.ToString();
        }

        public static string transform(byte paramByte, byte[] paramArrayOfByte)
        {
            StringBuilder localStringBuilder = new StringBuilder(paramArrayOfByte.Length);
            int i = paramArrayOfByte.Length;
            for (int j = 0; j < i; j++)
            {
                // Subtracts in the other order from TransformBytesToString, so paramByte 200 with
                // element 80 gives char 120, 'x'.
                char c = (char)(paramByte - paramArrayOfByte[j]);
                localStringBuilder.Append(c);
            }
            return localStringBuilder.ToString();
        }
    }
}
