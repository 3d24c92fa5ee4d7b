/*
 * Settings panel content with a video-loop toggle: on load it reads the stored "ISVIDEOLOOP" value
 * to set the toggle, and each toggle writes "YES" or "NO" back and asks the landing page to
 * reapply looping. The back button closes the hosting popup and reopens the settings pane.
 */
using System;
using System.Net.Http;
using Windows.Storage;
using Vine.Models;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Notifications;
using System.Runtime.Serialization.Json;
using Windows.UI.StartScreen;
using Vine.UIModels;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.UI.ApplicationSettings;

namespace Vine
{
    public sealed partial class SettingsPage : Page
    {
        string isLoop;
        StorageHelper SH = new StorageHelper();

        public SettingsPage()
        {
            this.InitializeComponent();
            this.Loaded += SettingsPage_Loaded;
        }
        
        private void SettingsPage_Loaded(object sender, RoutedEventArgs e)
        {
            try {
                isLoop = SH.GetKeyValue<string>("ISVIDEOLOOP");
                // Only the exact value "NO" turns the toggle off; any other value returned,
                // including an empty one, shows looping as on.
                if (isLoop == "NO")
                {
                    tglVideoLoop.IsOn = false;
                }
                else
                {
                    tglVideoLoop.IsOn = true;
                }
        }
            catch(Exception ex) {}
        }

        private void MySettingsBackClicked(object sender, RoutedEventArgs e)
        {
            // When the page is not hosted in a Popup, nothing is closed and the settings pane is
            // simply shown.
            Popup parent = this.Parent as Popup;
            if (parent != null)
            {
                parent.IsOpen = false;
            }
            SettingsPane.Show();
        }
              
        private void tglVideoLoop_Toggled(object sender, RoutedEventArgs e)
        {
            try {
                if (tglVideoLoop.IsOn)
                {
                    SH.SetKeyValue<string>("ISVIDEOLOOP", "YES");
                    isLoop = "YES";
                    // The value is saved before this call, so if LandingPage.Current is null the
                    // caught exception still leaves the new setting stored.
                    LandingPage.Current.SetVideoLooping();
                }
                else
                {
                    SH.SetKeyValue<string>("ISVIDEOLOOP", "NO");
                    isLoop = "NO";
                    LandingPage.Current.SetVideoLooping();
                }
            }
            catch(Exception ex) {}
        }
    }
}
