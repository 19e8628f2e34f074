namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Views where a guest limitation appears: a notification or the wallet.
    /// </summary>
    public enum GuestLimitationViewType
    {
        Notification,
        Wallet
    }
}
