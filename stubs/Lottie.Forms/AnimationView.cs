// Stand-in for Lottie.Forms: an AnimationView with no renderer behind it. It reads the animation file
// (a Lottie JSON in the Assets folder beside the program, or a full path) for its length, raises
// OnAnimationLoaded once read, and plays on a Xamarin.Forms timer: a Restart play ends after
// RepeatCount + 1 runs and raises OnFinishedAnimation; Reverse, Infinite and Loop go on until stopped.
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace Lottie.Forms
{
    public class AnimationView : View
    {
        public static readonly BindableProperty AnimationProperty =
            BindableProperty.Create(nameof(Animation), typeof(object), typeof(AnimationView), null, propertyChanged: OnAnimationChanged);

        public static readonly BindableProperty IsAnimatingProperty =
            BindableProperty.Create(nameof(IsAnimating), typeof(bool), typeof(AnimationView), false, propertyChanged: OnIsAnimatingChanged);

        public static readonly BindableProperty RepeatModeProperty =
            BindableProperty.Create(nameof(RepeatMode), typeof(RepeatMode), typeof(AnimationView), RepeatMode.Restart);

        public static readonly BindableProperty RepeatCountProperty =
            BindableProperty.Create(nameof(RepeatCount), typeof(int), typeof(AnimationView), 0);

        public static readonly BindableProperty SpeedProperty =
            BindableProperty.Create(nameof(Speed), typeof(float), typeof(AnimationView), 1f);

        public static readonly BindableProperty AutoPlayProperty =
            BindableProperty.Create(nameof(AutoPlay), typeof(bool), typeof(AnimationView), true);

        public static readonly BindableProperty LoopProperty =
            BindableProperty.Create(nameof(Loop), typeof(bool), typeof(AnimationView), false);

        private TimeSpan? _duration;
        private bool _isPlaying;
        private int _playNumber;

        public event EventHandler<object> OnAnimationLoaded;

        public event EventHandler OnFinishedAnimation;

        /// <summary>
        /// The folder that animation file names are looked up in.
        /// </summary>
        public static string AssetsFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Assets");

        public object Animation
        {
            get => GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }

        public bool IsAnimating
        {
            get => (bool)GetValue(IsAnimatingProperty);
            set => SetValue(IsAnimatingProperty, value);
        }

        public RepeatMode RepeatMode
        {
            get => (RepeatMode)GetValue(RepeatModeProperty);
            set => SetValue(RepeatModeProperty, value);
        }

        public int RepeatCount
        {
            get => (int)GetValue(RepeatCountProperty);
            set => SetValue(RepeatCountProperty, value);
        }

        public float Speed
        {
            get => (float)GetValue(SpeedProperty);
            set => SetValue(SpeedProperty, value);
        }

        public bool AutoPlay
        {
            get => (bool)GetValue(AutoPlayProperty);
            set => SetValue(AutoPlayProperty, value);
        }

        public bool Loop
        {
            get => (bool)GetValue(LoopProperty);
            set => SetValue(LoopProperty, value);
        }

        public void PlayAnimation()
        {
            _isPlaying = true;
            StartPlay();
        }

        private static void OnAnimationChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (AnimationView)bindable;
            view._duration = null;
            view._playNumber++;

            // Loading is queued like a renderer's, so handlers added right after the animation is set
            // still hear that it loaded.
            Device.BeginInvokeOnMainThread(() => view.Load(newValue));
        }

        private static void OnIsAnimatingChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (AnimationView)bindable;
            view._isPlaying = (bool)newValue;
            view._playNumber++;

            if (view._isPlaying)
            {
                view.StartPlay();
            }
        }

        private void Load(object animation)
        {
            if (!Equals(animation, Animation) || !(animation is string name) || string.IsNullOrEmpty(name))
            {
                return;
            }

            string path = Path.IsPathRooted(name) ? name : Path.Combine(AssetsFolder, name);
            if (!File.Exists(path))
            {
                return;
            }

            JObject composition = JObject.Parse(File.ReadAllText(path));
            double frameRate = composition.Value<double?>("fr") ?? 0;
            double frames = (composition.Value<double?>("op") ?? 0) - (composition.Value<double?>("ip") ?? 0);
            _duration = frameRate > 0 ? TimeSpan.FromSeconds(frames / frameRate) : TimeSpan.Zero;

            OnAnimationLoaded?.Invoke(this, composition);

            if (AutoPlay || _isPlaying)
            {
                _isPlaying = true;
                StartPlay();
            }
        }

        private void StartPlay()
        {
            int playNumber = ++_playNumber;
            bool endless = Loop || RepeatMode != RepeatMode.Restart || RepeatCount < 0;

            if (_duration == null || endless || Speed == 0)
            {
                return;
            }

            double milliseconds = _duration.Value.TotalMilliseconds * (RepeatCount + 1) / Math.Abs(Speed);
            // No frames are drawn here, unlike Lottie, which renders the composition; a timer
            // stands in for the play's length only. For example, a 60-frame file at 30 fps lasts 2
            // s, so with RepeatCount 2 and Speed 2 it finishes after 2000 × 3 / 2 = 3000 ms.
            Device.StartTimer(TimeSpan.FromMilliseconds(Math.Max(1, milliseconds)), () =>
            {
                if (playNumber == _playNumber && _isPlaying)
                {
                    _isPlaying = false;
                    OnFinishedAnimation?.Invoke(this, EventArgs.Empty);
                }

                return false;
            });
        }
    }
}
