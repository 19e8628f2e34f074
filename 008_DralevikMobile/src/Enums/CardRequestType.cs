namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Why the payment details page is opened.
    /// </summary>
    public enum CardRequestType
    {
        AddCard,
    }
}
