using System;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Vine.Framework;

namespace Vine.Views
{
    public sealed partial class SplashScreenView : BasePage
    {
        public SplashScreenView()
        {
            this.InitializeComponent();
        }

        protected override async void LoadState(object sender, LoadStateEventArgs e)
        {
            base.LoadState(sender, e);

            // The one-second pause keeps the splash visible before leaving. Because the method is
            // async void, nothing awaits it, so a navigation away during the delay still leads to
            // this navigation afterwards.
            await Task.Delay(1000);
            if (App.LaunchParams == null)
            {
                App.RootFrame.Navigate(typeof(HomeView));
            }
            else
            {
                // Set before navigating so the launch target opens without the splash behind it.
                App.ClearBackStack = true;
                App.LaunchParams.Navigate();
            }
        }

        protected override void SaveState(object sender, SaveStateEventArgs e)
        {
            base.SaveState(sender, e);
        }
    }
}
