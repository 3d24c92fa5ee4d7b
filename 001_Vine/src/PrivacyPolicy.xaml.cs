/*
 * Privacy policy panel shown from the settings flyout. Back closes the popup hosting it and
 * reopens the settings pane, and the link opens the full policy page in the default browser.
 */
#pragma warning disable 1591

namespace Vine
{
    using System;
    using Windows.ApplicationModel.Core;
    using Windows.ApplicationModel.DataTransfer;
    using Windows.Foundation;
    using Windows.Foundation.Collections;
    using Windows.Storage;
    using Windows.Storage.Streams;
    using Windows.System;
    using Windows.UI;
    using Windows.UI.ApplicationSettings;
    using Windows.UI.Core;
    using Windows.UI.Popups;
    using Windows.UI.ViewManagement;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Controls.Primitives;
    using Windows.UI.Xaml.Data;
    using Windows.UI.Xaml.Documents;
    using Windows.UI.Xaml.Input;
    using Windows.UI.Xaml.Media;
    using Windows.UI.Xaml.Media.Animation;
    using Windows.UI.Xaml.Media.Imaging;
    using Windows.UI.Xaml.Navigation;


    public sealed partial class PrivacyPolicy : UserControl
    {
        public PrivacyPolicy()
        {
            this.InitializeComponent();
        }
       

        /// <summary>
        /// The panel closes itself only when its direct parent is a Popup. Showing the settings
        /// pane afterwards returns the user to where the panel was opened from.
        /// </summary>
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Popup P = this.Parent as Popup;

                if (P != null)
                    P.IsOpen = false;

                SettingsPane.Show();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The absolute URI is handed to the system launcher; any launch failure is swallowed.
        /// </summary>
        private async void HyperlinkButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                await Launcher.LaunchUriAsync(new Uri(@"http://policy.example/privacy.html", UriKind.Absolute));
            }
            catch (Exception) { }
        }
    }
}
#pragma warning restore 1591
