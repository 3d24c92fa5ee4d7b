using System;
using System.Threading.Tasks;

using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.ApplicationModel.Search;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Vine.Framework;

namespace Vine
{
    /// <summary>
    /// 提供特定于应用程序的行为，以补充默认的应用程序类。
    /// </summary>
    sealed partial class App : Application
    {
        public const string UserAgent = "winphone/1.0";
        public const string X_Vine_Client = "winphone/1.0";

        // The service, media and Twitter hosts every URL starts from, read once from the settings
        // API_URL, MEDIA_URL and TWITTER_URL.
        public static readonly string ApiUrl = Environment.GetEnvironmentVariable("API_URL") ?? "https://api.vineapp.com/";
        public static readonly string MediaUrl = Environment.GetEnvironmentVariable("MEDIA_URL") ?? "https://media.vineapp.com/";
        public static readonly string TwitterUrl = Environment.GetEnvironmentVariable("TWITTER_URL") ?? "https://api.twitter.com/";

        /// <summary>
        /// Where a launch from a secondary tile goes after sign-in; null for a plain start.
        /// </summary>
        public static LaunchParameters LaunchParams;

        /// <summary>
        /// The frame the views navigate in: LandingPage's content frame once LandingPage is on the
        /// screen, the window's frame before.
        /// </summary>
        public static Frame RootFrame
        {
            get
            {
                Frame windowFrame = Window.Current.Content as Frame;
                if (LandingPage.Current != null && windowFrame != null && windowFrame.Content == LandingPage.Current)
                {
                    return (Frame)LandingPage.Current.FindName("HomeFrame");
                }
                return windowFrame;
            }
        }

        /// <summary>
        /// The service calls the views make.
        /// </summary>
        public static Services.VineApi Api
        {
            get { return new Services.VineApi(); }
        }

        /// <summary>
        /// 初始化单一实例应用程序对象。这是执行的创作代码的第一行，
        /// 已执行，逻辑上等同于 main() 或 WinMain()。
        /// </summary>
        public App()
        {
            InitializeComponent();
            this.Suspending += OnSuspending;

            // Forces the light theme for the whole app regardless of the system setting; this has
            // to be set in the constructor, before any window content exists.
            this.RequestedTheme = ApplicationTheme.Light;
        }

        /// <summary>
        /// 在应用程序由最终用户正常启动时进行调用。
        /// 将在启动应用程序以打开特定文件等情况下使用。
        /// </summary>
        /// <param name="args">有关启动请求和过程的详细信息。</param>
        protected async override void OnLaunched(LaunchActivatedEventArgs args)
        {

            try
            {
                // Ensure the current window is active
                await EnsureMainPageActivatedAsync(args);

                // When the launch came from a plain start rather than a secondary tile, Arguments
                // is empty and nothing further happens.
                if (args.Arguments != ""){
                    // Runs after the activation await, so the splash page has already been
                    // navigated to and Splash.Current is set before the tile argument is passed
                    // on.
                    Splash.Current.LoadSecondaryTile(args.Arguments);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Ensures the current window is active and navigates to the splash page if it isn't already.
        /// </summary>
        private async Task EnsureMainPageActivatedAsync(IActivatedEventArgs args)
        {
            try
            {
                Frame rootFrame = Window.Current.Content as Frame;

                // Do not repeat app initialization when the Window already has content,
                // just ensure that the window is active
                if (rootFrame == null)
                {
                    // Create a Frame to act as the navigation context and navigate to the first page
                    rootFrame = new Frame();

                    // Place the frame in the current Window
                    Window.Current.Content = rootFrame;
                }

                // A frame that already shows a page is kept as it is, so re-activation (search,
                // tile) does not reset navigation back to the splash page.
                if (rootFrame.Content == null)
                {
                    rootFrame.Navigate(typeof(Splash));
                }
                // Ensure the current window is active
                Window.Current.Activate();
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// SearchPane首次激活时调用。
        /// </summary>
        /// <param name="args">有关启动请求和过程的详细信息。</param>
        protected override async void OnSearchActivated(SearchActivatedEventArgs args)
        {
            // 确保当前活动窗口不为 null
            await EnsureMainPageActivatedAsync(args);

            // Activation with an empty query only brings the window forward; LandingPage.Current
            // must already exist when a query is given.
            if (args.QueryText != ""){
                LandingPage.Current.ProcessQueryText(args.QueryText);
            }
        }

        protected override void OnWindowCreated(WindowCreatedEventArgs args)
        {
            SearchPane.GetForCurrentView().QuerySubmitted += OnQuerySubmitted;
        }

        private void OnQuerySubmitted(object sender, SearchPaneQuerySubmittedEventArgs args)
        {
            // Query submissions can arrive before the landing page has been created; those queries
            // are dropped.
            if (LandingPage.Current != null)
            {
                LandingPage.Current.ProcessQueryText(args.QueryText);

            }
        }


        /// <summary>
        /// 将在应用程序挂起时调用。在不知道应用程序是否即将会被终止，
        /// 还是会恢复会话并使内存内容保持不变的情况下，保存应用程序状态。
        /// </summary>
        /// <param name="sender">挂起的请求的源。</param>
        /// <param name="e">有关挂起请求的详细信息。</param>
        private void OnSuspending(object sender, SuspendingEventArgs e)
        {

            // Taking a deferral and completing it at once saves no state; any save work must go
            // between these two calls.
            var deferral = e.SuspendingOperation.GetDeferral();

            deferral.Complete();
        }
    }
}
