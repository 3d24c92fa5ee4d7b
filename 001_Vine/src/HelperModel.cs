/*
 * Holds small data types with no behavior: HelperModel is empty, ChannelClass pairs an image
 * string, a title, a XAML Brush and an integer id, and SendContactObject holds three strings per
 * contact.
 */
using Windows.Storage;
using Windows.UI.Popups;
using Windows.UI.Xaml.Media;

namespace Vine
{
    class HelperModel
    {
    }

    #region Channels Class

    public class ChannelClass
    {
        public string Image
        {
            get;
            set;
        }
        public string Title
        {
            get;
            set;
        }
        /// <summary>
        /// A XAML Brush, so instances must be created where Windows.UI.Xaml objects may be made,
        /// normally on the UI thread.
        /// </summary>
        public Brush ColorBrush
        {
            get;
            set;
        }
        public int ChannelId
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Name, e-mail address and phone number for one contact entry.
    /// </summary>
    public class SendContactObject
    {
        public string name
        {
            get;
            set;
        }
        public string email
        {
            get;
            set;
        }
        public string phoneNumber
        {
            get;
            set;
        }
    }
    #endregion
}
