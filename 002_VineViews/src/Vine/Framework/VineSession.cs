namespace Vine.Framework
{
    /// <summary>
    /// The signed-in user's session, read from AuthUserHelper.Data.
    /// </summary>
    public class VineSession
    {
        public long UserId
        {
            get { return AuthUserHelper.Data.userId; }
        }
    }
}
