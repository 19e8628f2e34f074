namespace Dralevik.Mobile.Services.ConfigurationFeatures.LocalFeatures
{
    /// <summary>
    /// Splits users in two by user id: the second group gets the "see more" button in horizontal
    /// lists, the first gets no feature.
    /// </summary>
    public class SeeMoreButtonLocalFeatureService : LocalFeatureService
    {
        private const int SEE_MORE_BUTTON_GROUP = 1;

        public override int Modulo => 2;

        protected override object GetConfig(int userGroup)
        {
            return userGroup == SEE_MORE_BUTTON_GROUP ? new SeeMoreButtonFeatureModel() : null;
        }
    }
}
