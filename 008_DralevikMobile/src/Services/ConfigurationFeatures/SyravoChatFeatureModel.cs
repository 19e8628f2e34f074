namespace Dralevik.Mobile.Services.ConfigurationFeatures
{
    /// <summary>
    /// Empty marker; its presence under the syravo-chat key carries the meaning.
    /// </summary>
    public class SyravoChatFeatureModel
    {
        public SyravoChatFeatureModel() { }
    }
}
