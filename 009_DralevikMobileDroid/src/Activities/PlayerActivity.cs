/*
 * Plays a video bundled in the app package, named by the intent extra under FILE_ID_KEY, and
 * closes itself when playback completes, fails or the user presses back. The VideoView hands its
 * MediaPlayer to OnPrepared, which keeps it, seeks to the saved position and starts playback.
 * OnPause pauses and records that position. Back presses are ignored until 400 ms after the player
 * is prepared, and again after each pause. When the activity is destroyed, the static
 * TaskCompletionSource is completed on the main thread so a caller waiting on it can continue.
 */
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat.App;
using Xamarin.Forms;

namespace Dralevik.Mobile.Droid.Activities
{
    [Activity(Theme = "@style/MainTheme", ParentActivity = typeof(MainActivity), ScreenOrientation = ScreenOrientation.Portrait)]
    public class PlayerActivity : AppCompatActivity, MediaPlayer.IOnPreparedListener, MediaPlayer.IOnCompletionListener, MediaPlayer.IOnErrorListener
    {
        /// <summary>
        /// Delay in milliseconds after OnPrepared during which OnBackPressed does nothing.
        /// </summary>
        private const int BACK_BUTTON_INACTION_TIMEOUT = 400;
        public const string FILE_ID_KEY = "FILE_ID_KEY";
        /// <summary>
        /// Completed with true and then cleared in OnDestroy, so each playback needs its own
        /// instance assigned before the activity starts.
        /// </summary>
        public static TaskCompletionSource<bool> TaskCompletionSource;

        /// <summary>
        /// The MediaPlayer SeekTo overload that takes a seek mode exists only from API 26, so older
        /// devices start without seeking.
        /// </summary>
        private bool IsOldAndroidVersion => (int) Build.VERSION.SdkInt < 26;
        private MediaPlayer _mediaPlayer;
        private int _stopPosition;
        private bool _isStopped;
        private bool _canHandleBackButton;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.videoPlayer);

            string path = Path.Combine("android.resource://", PackageName,
                Intent.GetStringExtra(FILE_ID_KEY));

            VideoView videoHolder = FindViewById<VideoView>(Resource.Id.VideoPlayer);
            videoHolder.SetVideoURI(Uri.Parse(path));
            videoHolder.SetOnPreparedListener(this);
            videoHolder.SetOnCompletionListener(this);
            videoHolder.SetOnErrorListener(this);
            videoHolder.RequestFocus();
        }

        protected override void OnPause()
        {
            base.OnPause();

            // After a back press has stopped the player, the position is no longer needed.
            if (!_isStopped)
            {
                _mediaPlayer?.Pause();
                // OnPrepared seeks to this value when the player is prepared again. It is 0 if no
                // player has been handed over yet.
                _stopPosition = _mediaPlayer?.CurrentPosition ?? 0;
            }

            // Only the delay started in OnPrepared sets this back to true.
            _canHandleBackButton = false;
        }

        public override void OnBackPressed()
        {
            // `_isStopped` also blocks a second Stop and Finish if back is pressed twice.
            if (!_canHandleBackButton || _isStopped)
            {
                return;
            }

            _isStopped = true;
            _mediaPlayer?.Stop();
            Finish();
        }

        public override void Finish()
        {
            // Back press, completion and error all end here, so the player is reset on every close
            // path.
            _mediaPlayer?.Reset();

            base.Finish();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Posted to the main thread. Nulling the source makes a later OnDestroy a no-op until
            // a new source is assigned.
            Device.BeginInvokeOnMainThread(() =>
            {
                TaskCompletionSource?.TrySetResult(true);
                TaskCompletionSource = null;
            });
        }

        #region MediaPlayer.IOnPreparedListener implementation

        public void OnPrepared(MediaPlayer mp)
        {
            _mediaPlayer = mp;

            // The continuation runs after 400 ms on a pool thread and only sets the flag.
            Task.Delay(BACK_BUTTON_INACTION_TIMEOUT).ContinueWith(t => _canHandleBackButton = true).ConfigureAwait(false);

            if (!IsOldAndroidVersion)
            {
                // On the first preparation `_stopPosition` is 0, so playback starts at the
                // beginning. Closest seeks to the nearest frame rather than the nearest sync
                // frame.
                _mediaPlayer?.SeekTo(_stopPosition, MediaPlayerSeekMode.Closest);
            }

            _mediaPlayer?.Start();
        }

        #endregion

        #region MediaPlayer.IOnCompletionListener implementation

        public void OnCompletion(MediaPlayer mp)
        {
            Finish();
        }

        #endregion

        #region MediaPlayer.IOnErrorListener implementation

        public bool OnError(MediaPlayer mp, [GeneratedEnum] MediaError what, int extra)
        {
            Finish();

            // Returning true tells MediaPlayer the error is handled, so OnCompletion is not also
            // called.
            return true;
        }

        #endregion
    }
}
