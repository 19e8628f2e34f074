namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Error cases for a cart flow: out of stock, or a broken cart with got-it or retry handling.
    /// </summary>
    public enum SnrtErrorEnum
    {
        OutOfStock,
        CartBrokenGotIt,
        CartBrokenRetry
    }
}
