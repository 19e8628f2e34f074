namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Outcomes of an NRT operation, with None as the default value 0.
    /// </summary>
    public enum NRTStatus
    {
        None,
        Success,
        NotSaved,
        Timeout,
        StoreNotSupported,
        NotProductPage,
        Canceled
    }
}
