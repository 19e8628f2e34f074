namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// The regular cashback or the higher cashback of the Plus plan.
    /// </summary>
    public enum CashbackType
    {
        Default,
        Plus,
    }
}
