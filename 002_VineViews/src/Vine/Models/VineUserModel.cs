namespace Vine.Models
{
    /// <summary>
    /// A user the service found for the signed-in user; lists show it by its user name.
    /// </summary>
    public class VineUserModel
    {
        public long UserId { get; set; }

        public string Username { get; set; }

        public override string ToString()
        {
            return Username;
        }
    }
}
