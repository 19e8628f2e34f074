namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Order states, with None as the default value 0.
    /// </summary>
    public enum OrderStatus
    {
        None,
        Pending,
        Purchased,
        Cancelled
    }
}
