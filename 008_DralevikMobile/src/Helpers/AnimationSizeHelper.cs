/*
 * Looks up the display width and height for an animation source. The maintenance and
 * connection-lost animations have their own square sizes, and any other source gets the 65 by 65
 * default. Both public getters go through GetSize, and the keys are AnimationSourceProvider names,
 * so renaming those files changes which sizes match.
 */
using System.Collections.Generic;

namespace Dralevik.Mobile.Helpers
{
    public static class AnimationSizeHelper
    {
        private static readonly (int width, int height) _defaultSize;
        private static readonly Dictionary<string, (int width, int height)> _animations;

        static AnimationSizeHelper()
        {
            _defaultSize = (65, 65);
            _animations = new Dictionary<string, (int width, int height)>
            {
                {AnimationSourceProvider.UnderMaintenanceAnimation, (150, 150)},
                {AnimationSourceProvider.ConnectionLostAnimation, (155, 155)}
            };
        }

        public static int GetWidth(string animationSource)
        {
            return GetSize(animationSource).width;
        }

        public static int GetHeight(string animationSource)
        {
            return GetSize(animationSource).height;
        }

        private static (int width, int height) GetSize(string animationSource)
        {
            // The lookup is an exact, case-sensitive string match; for example,
            // ConnectionLostAnimation gives 155 by 155.
            if (_animations.TryGetValue(animationSource, out var size))
            {
                return size;
            }

            return _defaultSize;
        }
    }
}
