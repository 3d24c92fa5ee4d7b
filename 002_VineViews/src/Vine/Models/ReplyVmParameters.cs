namespace Vine.Models
{
    /// <summary>
    /// A vine recorded as a reply in a conversation with another user.
    /// </summary>
    public class ReplyVmParameters
    {
        public VineUserModel OtherUser { get; set; }
    }
}
