// Stand-in for the Windows Runtime's Windows.ApplicationModel.Contacts (the phone's contact store, from APP_DATA/contacts.json).
// A missing file means no contacts. The same file feeds Microsoft.Live's "me/contacts" (Live.cs).
//
// contacts.json:  [ {"name": "Ann Lee", "email": "ann@example.com", "phone": "+1 555 0100"}, ... ]
//                 every field is optional; a contact gets one phone at most (the e-mail address is for Live's "me/contacts").
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Windows.ApplicationModel.Contacts;
using Windows.Foundation;
using WinRT.Services;

namespace Windows.ApplicationModel.Contacts
{
    public sealed class Contact
    {
        public string DisplayName { get; internal set; }
        public IList<ContactPhone> Phones { get; } = new List<ContactPhone>();
    }

    public sealed class ContactPhone
    {
        public string Number { get; set; }
    }

    public static class ContactManager
    {
        public static IAsyncOperation<ContactStore> RequestStoreAsync() => Op.Value(() => new ContactStore());
    }

    public sealed class ContactStore
    {
        internal ContactStore() { }

        /// <summary>The contacts in APP_DATA/contacts.json, read now.</summary>
        public IAsyncOperation<IReadOnlyList<Contact>> FindContactsAsync() => Op.Value<IReadOnlyList<Contact>>(() => ContactsFile.Read().Select(e =>
        {
            var contact = new Contact { DisplayName = e.Name };
            if (e.Phone != null) contact.Phones.Add(new ContactPhone { Number = e.Phone });
            return contact;
        }).ToList());
    }
}

namespace WinRT.Services
{
    /// <summary>APP_DATA/contacts.json (see the header).</summary>
    internal static class ContactsFile
    {
        internal sealed class Entry
        {
            public string Name, Email, Phone;
        }

        public static List<Entry> Read()
        {
            var path = global::WinRT.Host.Host.DataPath("contacts.json");
            if (!File.Exists(path)) return new List<Entry>();
            using var doc = JsonDocument.Parse(File.ReadAllText(path));
            return doc.RootElement.EnumerateArray().Select(e => new Entry { Name = Text(e, "name"), Email = Text(e, "email"), Phone = Text(e, "phone") }).ToList();
        }

        static string Text(JsonElement e, string name) =>
            e.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.String && v.GetString().Length > 0 ? v.GetString() : null;
    }
}
