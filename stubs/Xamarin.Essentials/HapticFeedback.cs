// Stand-in for Xamarin.Essentials: there is no vibration motor here; each haptic feedback and vibration
// asked for is recorded.
using System;
using System.Collections.Generic;

namespace Xamarin.Essentials
{
    public static class HapticFeedback
    {
        private static readonly List<HapticFeedbackType> PerformedTypes = new List<HapticFeedbackType>();

        public static IReadOnlyList<HapticFeedbackType> Performed
        {
            get
            {
                lock (PerformedTypes)
                {
                    return PerformedTypes.ToArray();
                }
            }
        }

        public static void Perform(HapticFeedbackType type = HapticFeedbackType.Click)
        {
            lock (PerformedTypes)
            {
                PerformedTypes.Add(type);
            }
        }
    }

    public enum HapticFeedbackType
    {
        Click,
        LongPress
    }

    public static class Vibration
    {
        private static readonly List<TimeSpan> AskedVibrations = new List<TimeSpan>();

        public static IReadOnlyList<TimeSpan> Vibrations
        {
            get
            {
                lock (AskedVibrations)
                {
                    return AskedVibrations.ToArray();
                }
            }
        }

        public static void Vibrate(double duration)
        {
            lock (AskedVibrations)
            {
                // The duration is recorded as given; Xamarin.Essentials clamps it to between zero
                // and five seconds before vibrating.
                AskedVibrations.Add(TimeSpan.FromMilliseconds(duration));
            }
        }
    }
}
