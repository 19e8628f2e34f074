namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Status categories: an order or a transaction.
    /// </summary>
    public enum StatusType
    {
        Order,
        Transaction
    }
}
