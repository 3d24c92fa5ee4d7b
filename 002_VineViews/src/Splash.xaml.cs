using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Security.Credentials;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using Vine.Framework;
using Vine.Tiles;
using Vine.Views;
using Vine.Views.Capture;

namespace Vine
{
    public sealed partial class Splash : BasePage
    {
        /// <summary>
        /// The splash page last created; App hands it the arguments of a secondary tile launch.
        /// </summary>
        public static Splash Current;
        private LoginModel LM = new LoginModel();
        private StorageHelper SH = new StorageHelper();

        public Splash()
        {
            this.InitializeComponent();
            Current = this;
        }

        /// <summary>
        /// With a saved session the page goes on as LoadState says; without one, or when the user
        /// comes back here (by signing out, or from the Twitter sign-in, which goes on here), the
        /// sign-in form stays, and the user in memory is not replaced by the saved one.
        /// </summary>
        protected override async void OnNavigatedTo(NavigationEventArgs e)
        {
            if (e.NavigationMode == NavigationMode.Back) { return; }
            await AuthUserHelper.Restore<AuthUser>();
            if (!string.IsNullOrEmpty(AuthUserHelper.Data.session_key))
            {
                base.OnNavigatedTo(e);
            }
        }

        protected override async void LoadState(object sender, LoadStateEventArgs e)
        {
            base.LoadState(sender, e);

            // The one-second pause keeps the splash visible before leaving. Because the method is
            // async void, nothing awaits it, so a navigation away during the delay still leads to
            // this navigation afterwards.
            await Task.Delay(1000);
            App.RootFrame.Navigate(typeof(LandingPage));
            if (App.LaunchParams != null)
            {
                // The launch target opens over Home, so going back from it returns to Home.
                var launch = App.LaunchParams;
                App.LaunchParams = null;
                launch.Navigate();
            }
        }

        protected override void SaveState(object sender, SaveStateEventArgs e)
        {
            base.SaveState(sender, e);
        }

        /// <summary>
        /// A launch from a pinned author tile ("IGA-" and the user id) leaves the id, as a long,
        /// under PINNEDLAUNCH for LandingPage to open after the sign-in check; a LandingPage that
        /// is already up opens it now. A launch from the pinned capture page opens CaptureView after
        /// the sign-in check, through App.LaunchParams.
        /// </summary>
        internal void LoadSecondaryTile(string arguments)
        {
            long userId;
            if (arguments.StartsWith("IGA-") && long.TryParse(arguments.Substring(4), out userId))
            {
                SH.SetKeyValue<long>("PINNEDLAUNCH", userId);
                if (LandingPage.Current != null)
                {
                    LandingPage.Current.LoadSecondaryTile();
                }
            }
            else if (arguments == SecondaryTileType.CapturePage.ToString())
            {
                App.LaunchParams = new LaunchParameters { PageType = typeof(CaptureView) };
            }
        }

        private async void btnSignIn_Click(object sender, RoutedEventArgs e)
        {
            await SignIn(await LM.EmailLogin(txtEmail.Text, txtPassword.Password), "VINE", txtPassword.Password);
        }

        private async void btnSignUp_Click(object sender, RoutedEventArgs e)
        {
            await SignIn(await LM.SignupEmail(txtEmail.Text, txtPassword.Password, txtUsername.Text), "VINE", txtPassword.Password);
        }

        private void btnTwitter_Click(object sender, RoutedEventArgs e)
        {
            this.Frame.Navigate(typeof(LoginTwitterView), new LoginParameters());
        }

        /// <summary>
        /// Takes a sign-in reply: on success the signed-in user is filled in, the password kept,
        /// the profile fetched and saved, and the app goes on; otherwise the service's error shows.
        /// </summary>
        internal async Task SignIn(HttpResponseMessage response, string accountType, string password)
        {
            string jsonString = await response.Content.ReadAsStringAsync();
            LoginClass login = null;
            try
            {
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(LoginClass));
                login = (LoginClass)serializer.ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(jsonString)));
            }
            catch (Exception)
            {
            }

            if (response.StatusCode != HttpStatusCode.OK || login == null || login.data == null)
            {
                string error = login != null && !string.IsNullOrEmpty(login.error) ? login.error : "Unable to sign in at this time. Please try again later.";
                await new MessageDialog(error, "Vine").ShowAsync();
                return;
            }

            AuthUserHelper.Data.session_key = login.data.key;
            AuthUserHelper.Data.userId = login.data.userId;
            AuthUserHelper.Data.username = login.data.username;
            AuthUserHelper.Data.account_type = accountType;
            if (accountType == "VINE")
            {
                AuthUserHelper.Data.email = txtEmail.Text;
                new PasswordVault().Add(new PasswordCredential("Vine-" + txtEmail.Text, txtEmail.Text, password));
            }
            await Home.LoadUserInfo();
            await AuthUserHelper.Save<AuthUser>();
            LoadState();
        }
    }
}
