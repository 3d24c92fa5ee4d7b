/*
 * Shows a list of channel categories, usually inside a popup, and turns a tap on any category into
 * navigation to that channel. Each tap handler fills a new ChannelClass with a title, a packaged
 * image URI, an opaque colour brush and a numeric channel id. It passes that object to
 * LandingPage.Current.NavigateToChannel, then reuses btnBack_Click to close the popup and call
 * Home.Current.HideHideGrid. Navigation is requested before the popup closes. Every handler
 * catches and discards any exception, so a failure leaves the list open and nothing is reported.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Shapes;

namespace Vine
{
    public sealed partial class ChannelsList : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML markup and hooks up the named elements and the Tapped
        /// handlers below, so it must run before any of them can fire.
        /// </summary>
        public ChannelsList()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Closes the hosting popup and hides the Home grid. The tap handlers call it with a null
        /// sender and null args, which works because neither argument is read.
        /// </summary>
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
           
            try
            {
                // The as cast gives null when the direct parent is not a Popup, for example when
                // the control sits inside another panel. In that case only the grid is hidden.
                var p = this.Parent as Popup;
                if (p != null)
                {
                    p.IsOpen = false;
                }
                
                // Runs whether or not a popup was found. If this call throws, the empty catch
                // below discards the exception.
                Home.Current.HideHideGrid();
            }
            catch (Exception)
            {
                

            }
         
        }

        /// <summary>
        /// Every handler below follows this pattern: build the channel, navigate, then close. A tap
        /// on Comedy passes Title "Comedy", ChannelId 1 and a brush of ARGB (255, 240, 82, 129).
        /// </summary>
        private void bdComedy_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                ChannelClass cc = new ChannelClass();
                cc.Title = "Comedy";
                cc.Image = "ms-appx:///Images/Comedy.png";
                // Alpha 255 makes the brush fully opaque, and the other three bytes are red, green
                // and blue.
                cc.ColorBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 240, 82, 129));
                cc.ChannelId = 1;

                // If navigation throws, control jumps to the catch and btnBack_Click is skipped,
                // so the popup stays open over the current page.
                LandingPage.Current.NavigateToChannel(cc);
                // Closing comes after navigation, and passing nulls is fine because btnBack_Click
                // ignores its arguments.
                btnBack_Click(null, null);
            }
            catch (Exception)
            {
                

            }
        }

        private void bdArts_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                ChannelClass cc = new ChannelClass();
                cc.Title = "Arts & Experimental";
                cc.Image = "ms-appx:///Images/Arts.png";
                cc.ColorBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 255, 186, 77));
                cc.ChannelId = 2;

                LandingPage.Current.NavigateToChannel(cc);
                btnBack_Click(null, null);
            }
            catch (Exception)
            {


            }
        }

        private void bdScary_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                ChannelClass cc = new ChannelClass();
                cc.Title = "Scary";
                cc.Image = "ms-appx:///Images/Scary.png";
                cc.ColorBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 64, 64, 61));
                // Channel ids do not follow the order of the handlers: Scary uses 16, while the
                // next handler, Cats, uses 3. When editing, keep each id paired with its own
                // title.
                cc.ChannelId = 16;

                LandingPage.Current.NavigateToChannel(cc);
                btnBack_Click(null, null);
            }
            catch (Exception)
            {


            }
        }

        private void bdCats_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                ChannelClass cc = new ChannelClass();
                // Title is the display text handed on, and Image is a package-relative ms-appx URI
                // that resolves into the app's Images folder.
                cc.Title = "Cats";
                cc.Image = "ms-appx:///Images/Cats.png";
                cc.ColorBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 65, 130, 208));
                cc.ChannelId = 3;

                LandingPage.Current.NavigateToChannel(cc);
                btnBack_Click(null, null);
            }
            catch (Exception)
            {


            }
        }

        private void bdDogs_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                ChannelClass cc = new ChannelClass();
                cc.Title = "Dogs";
                cc.Image = "ms-appx:///Images/Dogs.png";
                cc.ColorBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 119, 89, 178));
                cc.ChannelId = 4;

                LandingPage.Current.NavigateToChannel(cc);
                btnBack_Click(null, null);
            }
            catch (Exception)
            {


            }
        }

        private void bdFamily_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                ChannelClass cc = new ChannelClass();
                cc.Title = "Family";
                cc.Image = "ms-appx:///Images/Family.png";
                cc.ColorBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 139, 184, 202));
                cc.ChannelId = 7;

                LandingPage.Current.NavigateToChannel(cc);
                btnBack_Click(null, null);
            }
            catch (Exception)
            {


            }
        }

        private void bdBeauty_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                ChannelClass cc = new ChannelClass();
                // The ampersand is plain text in a C# string literal and needs no escaping, unlike
                // in XAML markup.
                cc.Title = "Beauty & Fashion";
                cc.Image = "ms-appx:///Images/Beauty.png";
                cc.ColorBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 254, 152, 166));
                cc.ChannelId = 12;

                LandingPage.Current.NavigateToChannel(cc);
                btnBack_Click(null, null);
            }
            catch (Exception)
            {


            }
        }

        private void bdFood_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                ChannelClass cc = new ChannelClass();
                cc.Title = "Food";
                cc.Image = "ms-appx:///Images/Food.png";
                cc.ColorBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 246, 78, 93));
                cc.ChannelId = 10;

                LandingPage.Current.NavigateToChannel(cc);
                btnBack_Click(null, null);
            }
            catch (Exception)
            {


            }
        }

        private void bdHealth_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                ChannelClass cc = new ChannelClass();
                cc.Title = "Health & Fitness";
                cc.Image = "ms-appx:///Images/Health.png";
                // The colour and the id are set together per channel, so changing one channel's
                // look never affects another's id.
                cc.ColorBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 107, 196, 234));
                cc.ChannelId = 13;

                LandingPage.Current.NavigateToChannel(cc);
                btnBack_Click(null, null);
            }
            catch (Exception)
            {


            }
        }

        private void bdNature_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                ChannelClass cc = new ChannelClass();
                cc.Title = "Nature";
                cc.Image = "ms-appx:///Images/Nature.png";
                cc.ColorBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 255, 111, 73));
                cc.ChannelId = 5;

                LandingPage.Current.NavigateToChannel(cc);
                btnBack_Click(null, null);
            }
            catch (Exception)
            {


            }
        }

        private void bdMusic_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                ChannelClass cc = new ChannelClass();
                cc.Title = "Music";
                cc.Image = "ms-appx:///Images/Music.png";
                cc.ColorBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 72, 197, 181));
                cc.ChannelId = 11;

                LandingPage.Current.NavigateToChannel(cc);
                btnBack_Click(null, null);
            }
            catch (Exception)
            {


            }
        }

        private void bdNews_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                ChannelClass cc = new ChannelClass();
                cc.Title = "News & Politics";
                cc.Image = "ms-appx:///Images/News.png";
                cc.ColorBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 255, 153, 81));
                cc.ChannelId = 14;

                LandingPage.Current.NavigateToChannel(cc);
                btnBack_Click(null, null);
            }
            catch (Exception)
            {


            }
        }

        private void bdSpecialFX_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                ChannelClass cc = new ChannelClass();
                cc.Title = "Special FX";
                // This file name contains a space, which stays inside the ms-appx URI exactly as
                // written.
                cc.Image = "ms-appx:///Images/Special FX.png";
                cc.ColorBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 81, 94, 140));
                cc.ChannelId = 8;

                LandingPage.Current.NavigateToChannel(cc);
                btnBack_Click(null, null);
            }
            catch (Exception)
            {


            }
        }

        private void bdSports_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                ChannelClass cc = new ChannelClass();
                cc.Title = "Sports";
                cc.Image = "ms-appx:///Images/Sports.png";
                cc.ColorBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 91, 182, 93));
                cc.ChannelId = 9;

                LandingPage.Current.NavigateToChannel(cc);
                btnBack_Click(null, null);
            }
            catch (Exception)
            {


            }
        }

        private void bdUrban_Tapped(object sender, TappedRoutedEventArgs e)
        {
            try
            {
                ChannelClass cc = new ChannelClass();
                cc.Title = "Urban";
                cc.Image = "ms-appx:///Images/Urban.png";
                cc.ColorBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 211, 86, 178));
                // Id 6 sits between Nature (5) and Family (7). Taken together, the handlers use
                // ids 1 to 14 and 16, each exactly once.
                cc.ChannelId = 6;

                LandingPage.Current.NavigateToChannel(cc);
                btnBack_Click(null, null);
            }
            catch (Exception)
            {


            }
        }
    }
}
