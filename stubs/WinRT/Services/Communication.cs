// Stand-in for the Windows Runtime's Windows.ApplicationModel.Chat and .Email (the SMS and e-mail compose windows).
// Each prints one line and succeeds:  sms: <to> <body>   mail: <to> <subject> <body>
// (<to> is the recipients joined with ",", empty when none; line breaks in a text print as \n).
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using WinRT.Host;
using WinRT.Services;

namespace Windows.ApplicationModel.Chat
{
    public sealed class ChatMessage
    {
        public ChatMessage() { }
        public string Body { get; set; }
        public IList<string> Recipients { get; } = new List<string>();
    }

    public static class ChatMessageManager
    {
        public static IAsyncAction ShowComposeSmsMessageAsync(ChatMessage message) =>
            Op.Do(() => Host.Print("sms: " + string.Join(",", message.Recipients) + " " + Op.OneLine(message.Body)));
    }
}

namespace Windows.ApplicationModel.Email
{
    public sealed class EmailRecipient
    {
        public string Address { get; set; }
    }

    public sealed class EmailMessage
    {
        public EmailMessage() { }
        public string Subject { get; set; }
        public string Body { get; set; }
        public IList<EmailRecipient> To { get; } = new List<EmailRecipient>();
    }

    public static class EmailManager
    {
        public static IAsyncAction ShowComposeNewEmailAsync(EmailMessage message) =>
            Op.Do(() => Host.Print("mail: " + string.Join(",", message.To.Select(r => r.Address)) + " " + Op.OneLine(message.Subject) + " " + Op.OneLine(message.Body)));
    }
}
