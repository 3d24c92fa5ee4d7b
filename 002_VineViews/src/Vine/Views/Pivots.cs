namespace Vine.Views
{
    /// <summary>
    /// The tabs of FindPeopleView, in the order of its PivotItems.
    /// </summary>
    public enum Pivots
    {
        Contacts = 0,
        Twitter = 1,
        Search = 2
    }
}
