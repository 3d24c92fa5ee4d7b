using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

namespace Vine.Framework
{
    /// <summary>
    /// The signed-in user as the capture view shows it.
    /// </summary>
    public class SignedInUser
    {
        /// <summary>
        /// The user's profile colour. The service gives none, so it is the app's green.
        /// </summary>
        public Brush ProfileBgBrush
        {
            get { return (Brush)Application.Current.Resources["VineGreenBrush"]; }
        }
    }
}
