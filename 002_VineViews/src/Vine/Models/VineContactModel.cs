namespace Vine.Models
{
    /// <summary>
    /// One address book entry as it is sent to the service: a name and at most one phone number.
    /// </summary>
    public class VineContactModel
    {
        public string name { get; set; }

        public string phoneNumber { get; set; }
    }
}
