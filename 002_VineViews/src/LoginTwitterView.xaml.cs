using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Vine.Classes;
using Vine.Framework;

namespace Vine.Views
{
    public class LoginParameters
    {
        /// <summary>
        /// True when a signed-in user connects Twitter: the tokens are only kept, not used to sign in.
        /// </summary>
        public bool UpdatingTwitterCredentials { get; set; }
    }

    /// <summary>
    /// Signs in with a Twitter user name and password (xAuth), then signs in to Vine with the
    /// Twitter tokens, or only keeps them for finding Twitter friends.
    /// </summary>
    public sealed partial class LoginTwitterView : BasePage
    {
        private LoginModel LM = new LoginModel();

        public LoginTwitterView()
        {
            this.InitializeComponent();
        }

        private LoginParameters Parameters
        {
            get { return NavigationObject as LoginParameters ?? new LoginParameters(); }
        }

        private async void btnTwitterSignIn_Click(object sender, RoutedEventArgs e)
        {
            var user = txtTwitterUser.Text;
            var password = txtTwitterPassword.Password;
            var response = await LM.TwitterFirstLogin(user, password, AuthorizationHeader(user, password));
            var body = await response.Content.ReadAsStringAsync();
            if (response.StatusCode != HttpStatusCode.OK)
            {
                await new MessageDialog(TwitterError(body), "Twitter").ShowAsync();
                return;
            }

            var values = body.Split('&').Select(p => p.Split('=')).Where(p => p.Length == 2)
                .ToDictionary(p => p[0], p => WebUtility.UrlDecode(p[1]));
            if (Parameters.UpdatingTwitterCredentials)
            {
                KeepTokens(values);
                await AuthUserHelper.Save<AuthUser>();
                Frame.GoBack();
                return;
            }
            var vineResponse = await LM.VineTwitterLogin(values["user_id"], values["oauth_token"], values["oauth_token_secret"]);
            // The tokens belong to the user only once the Vine sign-in took them; a failed one leaves none behind.
            if (vineResponse.StatusCode == HttpStatusCode.OK) { KeepTokens(values); }
            // The sign-in goes on from the splash page, which stays the page behind LandingPage.
            Frame.GoBack();
            await Splash.Current.SignIn(vineResponse, "TWITTER", null);
        }

        private static void KeepTokens(Dictionary<string, string> values)
        {
            AuthUserHelper.Data.twit_token = values["oauth_token"];
            AuthUserHelper.Data.twit_secret = values["oauth_token_secret"];
            AuthUserHelper.Data.twit_id = values["user_id"];
            AuthUserHelper.Data.twit_name = values["screen_name"];
        }

        private void btnTwitterCancel_Click(object sender, RoutedEventArgs e)
        {
            Frame.GoBack();
        }

        private static string TwitterError(string body)
        {
            try
            {
                var serializer = new DataContractJsonSerializer(typeof(TwitterLoginRootObject));
                var errors = (TwitterLoginRootObject)serializer.ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(body)));
                return errors.errors.First().message;
            }
            catch (Exception)
            {
                return "Unable to sign in with Twitter at this time.";
            }
        }

        /// <summary>
        /// The OAuth 1.0a Authorization header of the xAuth access-token request: an HMAC-SHA1
        /// signature over the request's method, URL and parameters, with the app's consumer key
        /// and secret.
        /// </summary>
        private static string AuthorizationHeader(string user, string password)
        {
            var oauth = new SortedDictionary<string, string>(StringComparer.Ordinal)
            {
                { "oauth_consumer_key", OAuthConstants.OAUTH_CONSUMER_KEY },
                { "oauth_nonce", Guid.NewGuid().ToString("N") },
                { "oauth_signature_method", OAuthConstants.OAUTH_SIGNATURE_METHOD },
                { "oauth_timestamp", DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString() },
                { "oauth_version", OAuthConstants.OAUTH_VERSION },
            };
            var signed = new SortedDictionary<string, string>(oauth, StringComparer.Ordinal)
            {
                { "send_error_codes", "true" },
                { "x_auth_mode", "client_auth" },
                { "x_auth_password", password },
                { "x_auth_username", user },
            };
            var parameters = string.Join("&", signed.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
            var baseString = "POST&" + Uri.EscapeDataString(OAuthConstants.OAUTH_ACCESS_URL) + "&" + Uri.EscapeDataString(parameters);
            var key = Uri.EscapeDataString(OAuthConstants.OAUTH_CONSUMER_SECRET) + "&";
            using (var hmac = new HMACSHA1(Encoding.UTF8.GetBytes(key)))
            {
                oauth["oauth_signature"] = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(baseString)));
            }
            return "OAuth " + string.Join(", ", oauth.Select(p => Uri.EscapeDataString(p.Key) + "=\"" + Uri.EscapeDataString(p.Value) + "\""));
        }
    }
}
