namespace Dralevik.Mobile.Interfaces
{
    /// <summary>
    /// Marks the models a silent push can carry to the subscribers of the push broadcaster.
    /// </summary>
    public interface IPushModel
    {
    }
}
