/*
 * Defines the XmlSerializer shape for one user's profile figures. The root element is
 * PinnedUserData, and each public property becomes a child element named after the property, since
 * the XmlElement attributes give no name. Serialization relies on the implicit public
 * parameterless constructor and on the public get/set pairs.
 */
using Windows.Foundation;
using Windows.Storage;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Popups;
using Microsoft.Advertising.WinRT.UI;
using Windows.ApplicationModel;
using System.Net.Http;
using System.Net.Http.Headers;
using Windows.UI.Xaml.Media;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Microsoft.Live;
using Windows.Media.Capture;
using Windows.Storage.Streams;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Media.MediaProperties;
using Windows.UI;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml.Input;
using Windows.UI.Notifications;
using Windows.Data.Xml.Dom;
using System.Xml;
using System.Xml.Serialization;
using Windows.ApplicationModel.Core;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.ApplicationModel.DataTransfer;
using Windows.Networking.Connectivity;
namespace Vine
{
    [XmlRoot("PinnedUserData")]
    public class PinnedUserData
    {
        [XmlElement]
        public int followerCount
        {
            get;
            set;
        }
        [XmlElement]
        public long userId
        {
            get;
            set;
        }
        [XmlElement]
        public int postCount
        {
            get;
            set;
        }
        [XmlElement]
        public string avatarUrl
        {
            get;
            set;
        }
        [XmlElement]
        public string username
        {
            get;
            set;
        }
        [XmlElement]
        public object description
        {
            get;
            set;
        }
        [XmlElement]
        public int followingCount
        {
            get;
            set;
        }
        /// <summary>
        /// repostsEnabled is an int, not a bool, so it is written as a number.
        /// </summary>
        [XmlElement]
        public int repostsEnabled
        {
            get;
            set;
        }
    }
}
