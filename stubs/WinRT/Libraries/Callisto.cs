// Stand-in for the Callisto UI library: the in-page dialog (CustomDialog), the text box with a watermark
// (WatermarkTextBox) and the tilt effect's attached properties (Tilt).
using System.Windows.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using WinRT.Host;

namespace Callisto.Controls
{
    /// <summary>A dialog inside the page: its content is on the screen (and in the live tree) only while it is open.</summary>
    public class CustomDialog : ContentControl
    {
        bool _isOpen;
        public string Title { get; set; }
        public Visibility BackButtonVisibility { get; set; }
        public ICommand BackButtonCommand { get; set; }
        public object BackButtonCommandParameter { get; set; }

        public bool IsOpen
        {
            get => _isOpen;
            set
            {
                if (_isOpen == value) return;
                _isOpen = value;
                if (value) Shell.Opened(this); else Shell.Closed(this);
                (Content as UIElement)?.SetLive(value && IsLive);
            }
        }

        internal override bool ChildIsLive(UIElement child) => _isOpen;
    }

    public class WatermarkTextBox : TextBox
    {
        public object Watermark { get; set; }
    }
}

namespace Callisto.Effects
{
    /// <summary>The tilt effect's attached properties, kept on the element they are set on.</summary>
    public static class Tilt
    {
        static readonly DependencyProperty IsTiltEnabledProperty = DependencyProperty.Named("Tilt.IsTiltEnabled");
        static readonly DependencyProperty SuppressTiltProperty = DependencyProperty.Named("Tilt.SuppressTilt");

        public static bool GetIsTiltEnabled(DependencyObject obj) => obj.GetValue(IsTiltEnabledProperty) as bool? ?? false;
        public static void SetIsTiltEnabled(DependencyObject obj, bool value) => obj.SetValue(IsTiltEnabledProperty, value);
        public static bool GetSuppressTilt(DependencyObject obj) => obj.GetValue(SuppressTiltProperty) as bool? ?? false;
        public static void SetSuppressTilt(DependencyObject obj, bool value) => obj.SetValue(SuppressTiltProperty, value);
    }
}
