namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Kinds of information toast, including success, error, and warning cases.
    /// </summary>
    public enum InformationToastType
    {
        Updated,
        Deleted,
        Muted,
        Unmuted,
        Error,
        Fulfilled,
        AddedToList,
        Warning
    }
}
