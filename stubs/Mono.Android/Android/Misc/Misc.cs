// Stand-in for Mono.Android's smaller namespaces: Android.Net.Uri (parsed with System.Uri rules),
// media, settings, biometrics (no fingerprint hardware on this host), the key store (AES keys kept
// in memory), DisplayMetrics of the one screen, and the framework's R ids and permission names.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        public abstract string Scheme { get; }

        public abstract string Host { get; }

        public abstract string Path { get; }

        public abstract string Query { get; }

        public abstract string Fragment { get; }

        public string LastPathSegment => Path?.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault();

        public static Uri Parse(string uriString) => new StringUri(uriString);

        public static Uri FromParts(string scheme, string ssp, string fragment)
        {
            // A null ssp becomes empty here, where Android throws.
            return new StringUri(scheme + ":" + System.Uri.EscapeDataString(ssp ?? string.Empty) + (fragment == null ? string.Empty : "#" + System.Uri.EscapeDataString(fragment)));
        }

        private sealed class StringUri : Uri
        {
            private readonly string _text;

            public StringUri(string text)
            {
                _text = text;
            }

            public override string Scheme
            {
                get
                {
                    var colon = _text.IndexOf(':');
                    var slash = _text.IndexOf('/');
                    return colon > 0 && (slash < 0 || colon < slash) ? _text.Substring(0, colon) : null;
                }
            }

            public override string Host => Parsed?.Host;

            public override string Path
            {
                get
                {
                    var parsed = Parsed;
                    if (parsed != null)
                    {
                        return System.Uri.UnescapeDataString(parsed.AbsolutePath);
                    }

                    var withoutScheme = Scheme == null ? _text : _text.Substring(Scheme.Length + 1);
                    return withoutScheme.Split('?', '#')[0];
                }
            }

            public override string Query
            {
                get
                {
                    var start = _text.IndexOf('?');
                    if (start < 0)
                    {
                        return null;
                    }

                    var end = _text.IndexOf('#', start);
                    return System.Uri.UnescapeDataString(end < 0 ? _text.Substring(start + 1) : _text.Substring(start + 1, end - start - 1));
                }
            }

            public override string Fragment
            {
                get
                {
                    var start = _text.IndexOf('#');
                    return start < 0 ? null : System.Uri.UnescapeDataString(_text.Substring(start + 1));
                }
            }

            private System.Uri Parsed => System.Uri.TryCreate(_text, UriKind.Absolute, out var uri) && _text.Contains("://") ? uri : null;

            public override string ToString() => _text;
        }
    }
}

namespace Android.Media
{
    public class MediaPlayer : Java.Lang.Object
    {
        private readonly Action<MediaPlayer> _completed;
        private bool _playing;

        public MediaPlayer()
        {
        }

        internal MediaPlayer(Action<MediaPlayer> completed)
        {
            _completed = completed;
        }

        public int CurrentPosition { get; private set; }

        /// <summary>Plays from the current position; nothing is decoded here, so playing reaches the end at once.</summary>
        public void Start()
        {
            _playing = true;
            // Completion is posted to the main looper at once, so no time passes and
            // CurrentPosition doesn't advance. A player made with the public constructor never
            // reports completion.
            new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(() =>
            {
                if (_playing)
                {
                    _playing = false;
                    _completed?.Invoke(this);
                }
            });
        }

        public void Pause() => _playing = false;

        public void Stop() => _playing = false;

        public void Reset()
        {
            _playing = false;
            CurrentPosition = 0;
        }

        /// <summary>
        /// The seek mode is ignored and the position is set exactly.
        /// </summary>
        public void SeekTo(long msec, MediaPlayerSeekMode mode) => CurrentPosition = (int)msec;

        public interface IOnPreparedListener : Android.Runtime.IJavaObject
        {
            void OnPrepared(MediaPlayer mp);
        }

        public interface IOnCompletionListener : Android.Runtime.IJavaObject
        {
            void OnCompletion(MediaPlayer mp);
        }

        public interface IOnErrorListener : Android.Runtime.IJavaObject
        {
            bool OnError(MediaPlayer mp, MediaError what, int extra);
        }
    }

    public enum MediaError
    {
        Unknown = 1,
        ServerDied = 100,
    }

    public enum MediaPlayerSeekMode
    {
        PreviousSync = 0,
        Closest = 3,
    }

    public enum RingtoneType
    {
        Ringtone = 1,
        Notification = 2,
    }

    public static class RingtoneManager
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type)
        {
            return Android.Net.Uri.Parse(type == RingtoneType.Notification ? "content://settings/system/notification_sound" : "content://settings/system/ringtone");
        }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
        public const string ActionAppNotificationSettings = "android.settings.APP_NOTIFICATION_SETTINGS";
        public const string ExtraAppPackage = "android.provider.extra.APP_PACKAGE";

        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>
            /// The device's ANDROID_ID: 16 hex digits made once and kept in the app's data folder,
            /// as a device keeps it.
            /// </summary>
            public static string GetString(ContentResolver resolver, string name)
            {
                // Any other name gives null here, while Android returns the named setting.
                if (name != AndroidId)
                {
                    return null;
                }

                // The id lives in the app's data folder, so deleting that folder yields a new id,
                // unlike on a device.
                var file = System.IO.Path.Combine(Context.DataDir, "android_id");
                if (!System.IO.File.Exists(file))
                {
                    var bytes = new byte[8];
                    using (var random = System.Security.Cryptography.RandomNumberGenerator.Create())
                    {
                        random.GetBytes(bytes);
                    }

                    System.IO.File.WriteAllText(file, string.Concat(bytes.Select(b => b.ToString("x2"))));
                }

                return System.IO.File.ReadAllText(file).Trim();
            }
        }
    }
}

namespace Android.Hardware.Biometrics
{
    public class BiometricPrompt : Java.Lang.Object
    {
        private BiometricPrompt(string title)
        {
            Title = title;
        }

        public string Title { get; }

        /// <summary>Without a fingerprint sensor the prompt can only fail: the callback hears an error-free "not recognised".</summary>
        public void Authenticate(CryptoObject crypto, Android.OS.CancellationSignal cancel, Java.Util.Concurrent.IExecutor executor, AuthenticationCallback callback)
        {
            // Android reports missing hardware through OnAuthenticationError, but here each
            // uncancelled attempt ends in OnAuthenticationFailed and the CryptoObject is never
            // used.
            executor.Execute(new Java.Lang.Runnable(() =>
            {
                if (!cancel.IsCanceled)
                {
                    callback.OnAuthenticationFailed();
                }
            }));
        }

        public class Builder : Java.Lang.Object
        {
            private string _title;

            public Builder(Context context)
            {
            }

            public Builder SetTitle(string title)
            {
                _title = title;
                return this;
            }

            /// <summary>
            /// The text and listener are dropped, so a tap on the negative button is never
            /// reported.
            /// </summary>
            public Builder SetNegativeButton(string text, Java.Util.Concurrent.IExecutor executor, IDialogInterfaceOnClickListener listener) => this;

            /// <summary>
            /// This builds without a title or negative button, where Android's Build throws.
            /// </summary>
            public BiometricPrompt Build() => new BiometricPrompt(_title);
        }

        public class CryptoObject : Java.Lang.Object
        {
            public CryptoObject(Javax.Crypto.Cipher cipher)
            {
                Cipher = cipher;
            }

            public Javax.Crypto.Cipher Cipher { get; }
        }

        public abstract class AuthenticationCallback : Java.Lang.Object
        {
            public virtual void OnAuthenticationSucceeded(AuthenticationResult result)
            {
            }

            public virtual void OnAuthenticationFailed()
            {
            }

            public virtual void OnAuthenticationHelp(BiometricAcquiredStatus helpCode, Java.Lang.ICharSequence helpString)
            {
            }

            public virtual void OnAuthenticationError(BiometricErrorCode errorCode, Java.Lang.ICharSequence errString)
            {
            }
        }

        public class AuthenticationResult : Java.Lang.Object
        {
        }
    }

    public enum BiometricAcquiredStatus
    {
        Good = 0,
    }

    public enum BiometricErrorCode
    {
        HwUnavailable = 1,
    }
}

namespace Android.Security.Keystore
{
    public static class KeyProperties
    {
        public const string KeyAlgorithmAes = "AES";
        public const string BlockModeCbc = "CBC";
        public const string EncryptionPaddingPkcs7 = "PKCS7Padding";
    }

    [Flags]
    public enum KeyStorePurpose
    {
        Encrypt = 1,
        Decrypt = 2,
    }

    public sealed class KeyGenParameterSpec : Java.Lang.Object, Java.Security.Spec.IAlgorithmParameterSpec
    {
        private KeyGenParameterSpec(string keystoreAlias)
        {
            KeystoreAlias = keystoreAlias;
        }

        public string KeystoreAlias { get; }

        public sealed class Builder : Java.Lang.Object
        {
            private readonly string _alias;

            public Builder(string keystoreAlias, KeyStorePurpose purposes)
            {
                _alias = keystoreAlias;
            }

            /// <summary>
            /// Block modes, paddings, purposes and the authentication requirement are all dropped,
            /// and only the alias reaches the spec.
            /// </summary>
            public Builder SetBlockModes(params string[] blockModes) => this;

            public Builder SetUserAuthenticationRequired(bool required) => this;

            public Builder SetEncryptionPaddings(params string[] paddings) => this;

            public KeyGenParameterSpec Build() => new KeyGenParameterSpec(_alias);
        }
    }
}

namespace Android.Util
{
    public interface IAttributeSet : Android.Runtime.IJavaObject
    {
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// This is a fixed density, where Android reports the device's. Resources.Size multiplies
        /// dp by it, so 10dp gives 27 px.
        /// </summary>
        internal const float ScreenDensity = 2.75f;

        public float Density => ScreenDensity;

        public int WidthPixels => Android.Views.WindowManager.ScreenWidth;

        public int HeightPixels => Android.Views.WindowManager.ScreenHeight;
    }

    public class AndroidRuntimeException : Java.Lang.RuntimeException
    {
        public AndroidRuntimeException(string message) : base(message)
        {
        }
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Id
        {
            public const int Content = 16908290;
        }

        public static class Attribute
        {
            public const int StatePressed = 16842919;
        }

        public static class Color
        {
            public const int Transparent = 17170445;
        }
    }

    public static class Manifest
    {
        public static class Permission
        {
            public const string UseBiometric = "android.permission.USE_BIOMETRIC";
            public const string UseFingerprint = "android.permission.USE_FINGERPRINT";
        }
    }
}
