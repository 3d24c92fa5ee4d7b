// Stand-in for the Windows Runtime's Windows.Security.Credentials (the credential locker, PasswordVault).
// Kept in APP_DATA/passwordvault.json as [{"resource":..,"userName":..,"password":..}].
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using WinRT.Host;
using WinRT.Services;

namespace Windows.Security.Credentials
{
    public sealed class PasswordCredential
    {
        string _password = "";

        public PasswordCredential(string resource, string userName, string password)
        {
            Resource = resource; UserName = userName; Password = password;
        }

        public string Resource { get; set; }
        public string UserName { get; set; }

        /// <summary>Empty on credentials the vault's FindAllByResource returns.</summary>
        public string Password { get => _password; set => _password = value ?? ""; }

        internal static bool Same(PasswordCredential a, PasswordCredential b) =>
            string.Equals(a.Resource, b.Resource, StringComparison.OrdinalIgnoreCase) && string.Equals(a.UserName, b.UserName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>The credential locker: one credential per resource and user name; lookups that find nothing throw,
    /// as the real one does; credentials that list several come without their password.</summary>
    public sealed class PasswordVault
    {
        static readonly object Gate = new object();
        /// <summary>
        /// The stub keeps credentials in a JSON file under the app data folder, passwords included,
        /// rather than in the system credential locker that the real vault uses.
        /// </summary>
        static string FilePath => Host.DataPath("passwordvault.json");

        /// <summary>Adds the credential, or replaces the password of the one with the same resource and user name.</summary>
        public void Add(PasswordCredential credential)
        {
            if (credential == null) throw new ArgumentNullException(nameof(credential));
            if (string.IsNullOrEmpty(credential.Resource) || string.IsNullOrEmpty(credential.UserName)) throw new ArgumentException("Resource and UserName must not be empty.", nameof(credential));
            lock (Gate)
            {
                var all = Load();
                all.RemoveAll(c => PasswordCredential.Same(c, credential));
                all.Add(new PasswordCredential(credential.Resource, credential.UserName, credential.Password));
                Save(all);
            }
        }

        public void Remove(PasswordCredential credential)
        {
            if (credential == null) throw new ArgumentNullException(nameof(credential));
            lock (Gate)
            {
                var all = Load();
                if (all.RemoveAll(c => PasswordCredential.Same(c, credential)) == 0) throw Op.NotFound("credential " + credential.Resource + "/" + credential.UserName);
                Save(all);
            }
        }

        public IReadOnlyList<PasswordCredential> FindAllByResource(string resource) =>
            Found(Load().Where(c => string.Equals(c.Resource, resource, StringComparison.OrdinalIgnoreCase)), "resource " + resource);

        static IReadOnlyList<PasswordCredential> Found(IEnumerable<PasswordCredential> found, string what)
        {
            var list = found.Select(c => new PasswordCredential(c.Resource, c.UserName, "")).ToList();
            if (list.Count == 0) throw Op.NotFound(what);
            return list;
        }

        internal static List<PasswordCredential> Load()
        {
            lock (Gate)
            {
                if (!File.Exists(FilePath)) return new List<PasswordCredential>();
                using var doc = JsonDocument.Parse(File.ReadAllText(FilePath));
                return doc.RootElement.EnumerateArray().Select(e => new PasswordCredential(
                    e.GetProperty("resource").GetString(), e.GetProperty("userName").GetString(), e.GetProperty("password").GetString())).ToList();
            }
        }

        static void Save(List<PasswordCredential> all) =>
            Op.WriteAllTextAtomic(FilePath, JsonSerializer.Serialize(all.Select(c => new { resource = c.Resource, userName = c.UserName, password = c.Password }),
                new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
    }
}
