// Stand-in for Lottie.Forms: how an animation goes on once it reaches its end.
namespace Lottie.Forms
{
    public enum RepeatMode
    {
        Restart = 1,
        Reverse = 2,
        Infinite = -1
    }
}
