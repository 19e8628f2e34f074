namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Outcomes of saving a tag, with NotSaved as the default value 0.
    /// </summary>
    public enum SaveTagResult
    {
        NotSaved,
        LocalSave,
        ByUrl,
        Unauthorized,
        NotSupported
    }
}
