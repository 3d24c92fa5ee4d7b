// Stand-in for the Microsoft Advertising SDK's ad control (Microsoft.Advertising.WinRT.UI): it keeps its settings
// and shows nothing.
using Windows.UI.Xaml.Controls;

namespace Microsoft.Advertising.WinRT.UI
{
    public class AdControl : Control
    {
        public string ApplicationId { get; set; }
        public string AdUnitId { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public bool IsAutoRefreshEnabled { get; set; }
        public bool IsEngaged { get; }
        public bool IsSuspended { get; }
    }
}
