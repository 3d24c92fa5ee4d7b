// Stand-in for the Live SDK, Microsoft.Live (sign-in and the "me/contacts" call).
// Sign-in always connects; "me/contacts" answers the contacts of APP_DATA/contacts.json (see Contacts.cs) in the Live
// REST shape; any other path answers an empty result.
//
// me/contacts Result:  { "data": [ { "id": "contact.1", "name": .., "first_name": .., "last_name": ..,
//                        "emails": { "preferred": .., "account": null, "personal": .., "business": null, "other": null },
//                        "phones": { "personal": null, "business": null, "mobile": .. } }, ... ] }
// Result and its nested objects are ExpandoObjects: dictionaries that `dynamic` code can read by member name
// (a field the contact lacks is present with null).
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using WinRT.Services;

namespace Microsoft.Live
{
    public enum LiveConnectSessionStatus { Unknown = 0, Connected = 1, NotConnected = 2 }

    public sealed class LiveConnectSession
    {
        internal LiveConnectSession() { }
    }

    public sealed class LiveLoginResult
    {
        internal LiveLoginResult(LiveConnectSessionStatus status, LiveConnectSession session) { Status = status; Session = session; }
        public LiveConnectSessionStatus Status { get; }
        public LiveConnectSession Session { get; }
    }

    public class LiveAuthClient
    {
        public LiveAuthClient() { }

        public Task<LiveLoginResult> LoginAsync(IEnumerable<string> scopes) =>
            Task.FromResult(new LiveLoginResult(LiveConnectSessionStatus.Connected, new LiveConnectSession()));
    }

    public class LiveConnectClient
    {
        public LiveConnectClient(LiveConnectSession session) { if (session == null) throw new ArgumentNullException(nameof(session)); }

        public Task<LiveOperationResult> GetAsync(string path)
        {
            try
            {
                var route = (path ?? "").Split('?')[0].Trim('/').ToLowerInvariant();
                var result = new ExpandoObject();
                if (route == "me/contacts") ((IDictionary<string, object>)result)["data"] = ContactsFile.Read().Select(ToLive).ToList<object>();
                return Task.FromResult(new LiveOperationResult(result));
            }
            catch (Exception e) { return Task.FromException<LiveOperationResult>(e); }
        }

        static object ToLive(ContactsFile.Entry c, int index)
        {
            var name = c.Name ?? "";
            var space = name.IndexOf(' ');
            return Expando(
                ("id", "contact." + (index + 1)),
                ("name", c.Name),
                ("first_name", space < 0 ? c.Name : name.Substring(0, space)),
                ("last_name", space < 0 ? null : name.Substring(space + 1)),
                ("emails", Expando(("preferred", c.Email), ("account", null), ("personal", c.Email), ("business", null), ("other", null))),
                ("phones", Expando(("personal", null), ("business", null), ("mobile", c.Phone))));
        }

        static ExpandoObject Expando(params (string Key, object Value)[] fields)
        {
            var o = new ExpandoObject();
            foreach (var f in fields) ((IDictionary<string, object>)o)[f.Key] = f.Value;
            return o;
        }
    }

    public sealed class LiveOperationResult
    {
        internal LiveOperationResult(IDictionary<string, object> result) { Result = result; }
        public IDictionary<string, object> Result { get; }
    }
}
