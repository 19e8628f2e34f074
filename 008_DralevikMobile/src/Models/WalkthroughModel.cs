/*
 * One walkthrough step: its position, the animation source with its width and height, a title and
 * a description.
 */
namespace Dralevik.Mobile.Models
{
    public class WalkthroughModel
    {
        public int Index { get; set; }
        public string AnimationSource { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public int AnimationWidth { get; set; }
        public int AnimationHeight { get; set; }
    }
}
