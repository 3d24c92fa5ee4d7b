using System;
using Windows.UI.Xaml;
using Vine.Framework;
using Vine.Models;

namespace Vine.Views.Capture
{
    /// <summary>
    /// Plays the recorded vine over and over; Back returns to the capture.
    /// </summary>
    public sealed partial class PreviewCaptureView : BasePage
    {
        public PreviewCaptureView()
        {
            InitializeComponent();
        }

        protected override void LoadState(object sender, LoadStateEventArgs e)
        {
            base.LoadState(sender, e);
            var parameters = NavigationObject as PreviewCaptureParams;
            if (parameters != null && parameters.FullCaptureVideoFile != null)
            {
                Player.Source = new Uri(parameters.FullCaptureVideoFile);
            }
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            Frame.GoBack();
        }
    }
}
