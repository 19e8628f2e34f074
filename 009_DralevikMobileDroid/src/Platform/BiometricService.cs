/*
 * Puts an action behind a fingerprint prompt. GetBiometryType picks the activity that later calls
 * use and reports TouchId only when the API level, permission, hardware, secure screen lock and
 * enrolled fingerprints all pass. AuthenticateAsync then generates an AES key in the Android
 * keystore whose use needs user authentication, initializes an encrypting cipher with it and shows
 * a BiometricPrompt through BiometricHandler, whose callbacks complete the returned task.
 * ClickListener adapts a .NET action to the prompt's Cancel button.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using AndroidX.Core.Hardware.Fingerprint;
using Javax.Crypto;
using Dralevik.Mobile.Droid.Platform;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Log;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Android.OS;
using Java.Security;
using Android.Hardware.Biometrics;
using Android.Security.Keystore;
using AndroidX.Core.Content;
using Android.Content.PM;
using AndroidX.Core.App;
using Android.Graphics;
using Android.Views.InputMethods;
using Permission = Android.Content.PM.Permission;

namespace Dralevik.Mobile.Droid.Platform
{
    public class BiometricService : IBiometricService
    {
        Activity _context;
        /// <summary>
        /// Alias of the keystore entry that GenKey creates and CipherInit reads back.
        /// </summary>
        string KEY_NAME => "Ralleria";

        /// <summary>
        /// The context must be set here before AuthenticateAsync; the share extension selects
        /// ExtensionActivity and the app (in or out of its in-app browser) selects MainActivity.
        /// </summary>
        public BiometryType GetBiometryType(PlatformType platform = PlatformType.App)
        {
            _context = PlatformType.Extension == platform
                ? ExtensionActivity.Instance
                : MainActivity.Instance;

            // Any failed check gives None, including one that has just started a permission
            // request; a later call can return TouchId once the permission is granted.
            if (!IsFingerprintEnabled())
                return BiometryType.None;

            return BiometryType.TouchId;
        }

        /// <summary>
        /// The task completes through the handler callbacks, or with false when the prompt can't be
        /// shown (fingerprint unavailable, API below 28, or the cipher can't be made). Callers
        /// should still check GetBiometryType first.
        /// </summary>
        public Task<bool> AuthenticateAsync()
        {
            var taskCompletionSource = new TaskCompletionSource<bool>();

            // IsFingerprintEnabled runs again here, so a missing permission is requested again and
            // the task ends false.
            if ((int)Build.VERSION.SdkInt >= 28 && IsFingerprintEnabled())
            {
                // A key is generated under the same alias on every call, before the cipher is
                // built from it.
                var keyStore = GenKey();
                var cipher = CipherInit(keyStore);

                // Null means CipherInit caught and logged an exception.
                if (cipher != null)
                {
                    // The handler receives the context chosen by GetBiometryType and this
                    // completion source. The first callback to finish sets the result, and later
                    // TrySetResult calls are ignored.
                    var handle = new BiometricHandler(_context, taskCompletionSource);
                    handle.StartAuthentication(new BiometricPrompt.CryptoObject(cipher));
                }
                else
                {
                    taskCompletionSource.TrySetResult(false);
                }
            }
            else
            {
                taskCompletionSource.TrySetResult(false);
            }

            return taskCompletionSource.Task;
        }

        /// <summary>
        /// Both API branches make the same checks in the same order: permission, then hardware,
        /// secure keyguard and enrolled fingerprints. They differ only in the permission:
        /// UseBiometric from API 28, UseFingerprint from API 23 to 27. Below API 23 the method
        /// returns false.
        /// </summary>
        bool IsFingerprintEnabled()
        {
            var keyguardManager = (KeyguardManager)_context.GetSystemService(Context.KeyguardService);
            var fingerprintManagerCompat = FingerprintManagerCompat.From(_context);

            if ((int)Build.VERSION.SdkInt >= 28)
            {
                if (ContextCompat.CheckSelfPermission(_context, Android.Manifest.Permission.UseBiometric) == Permission.Granted)
                {
                    if (fingerprintManagerCompat == null || !fingerprintManagerCompat.IsHardwareDetected)
                    {
                        Logger.LogError($"Device don't support Biometrics authentication");
                        return false;
                    }
                    if (!keyguardManager.IsKeyguardSecure)
                    {
                        Logger.LogError($"Keyguard is not secure");
                        return false;
                    }
                    if (!fingerprintManagerCompat.HasEnrolledFingerprints)
                    {
                        Logger.LogError($"User not enrolled any fingerprints to authenticate");
                        return false;
                    }
                    return true;

                }
                else
                {
                    Logger.LogError($"User not given permission to access Biometrics");
                    // The request always goes through MainActivity with request code 200, even
                    // when _context is the extension activity. It is not awaited, so this call
                    // still returns false.
                    ActivityCompat.RequestPermissions(MainActivity.Instance, new string[] { Android.Manifest.Permission.UseBiometric }, 200);
                    return false;
                }
            }
            else if ((int)Build.VERSION.SdkInt >= 23)
            {
                if (ContextCompat.CheckSelfPermission(_context, Android.Manifest.Permission.UseFingerprint) == Permission.Granted)
                {

                    if (fingerprintManagerCompat == null || !fingerprintManagerCompat.IsHardwareDetected)
                    {
                        Logger.LogError($"Device don't support Biometrics authentication");
                        return false;
                    }
                    if (!keyguardManager.IsKeyguardSecure)
                    {
                        Logger.LogError($"Keyguard is not secure");
                        return false;
                    }
                    if (!fingerprintManagerCompat.HasEnrolledFingerprints)
                    {
                        Logger.LogError($"User not enrolled any fingerprints to authenticate");
                        return false;
                    }
                    return true;

                }
                else
                {
                    Logger.LogError($"User not given permission to access Biometrics");
                    ActivityCompat.RequestPermissions(MainActivity.Instance, new string[] { Android.Manifest.Permission.UseFingerprint }, 200);
                    return false;
                }
            }

            Logger.LogError($"Device don't support Fingerprint");
            return false;
        }

        /// <summary>
        /// Builds an AES/CBC/PKCS7 cipher matching the key spec from GenKey and initializes it for
        /// encryption with the key stored under KEY_NAME. The prompt's CryptoObject wraps this
        /// cipher. Any exception is logged at info level and turns into null.
        /// </summary>
        Cipher CipherInit(KeyStore keyStore)
        {
            try
            {
                var cipher = Cipher.GetInstance(KeyProperties.KeyAlgorithmAes + "/"
                         + KeyProperties.BlockModeCbc + "/"
                         + KeyProperties.EncryptionPaddingPkcs7);
                // The AndroidKeyStore is loaded with null parameters, without a stream or
                // password.
                keyStore.Load(null);

                var key = keyStore.GetKey(KEY_NAME, null);
                cipher.Init(CipherMode.EncryptMode, key);
                return cipher;
            }
            catch (Exception ex)
            {
                Logger.LogInfo(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns the keystore, not the key; the key is reached only through its alias.
        /// </summary>
        KeyStore GenKey()
        {
            var keyStore = KeyStore.GetInstance("AndroidKeyStore");

            var keyGenerator = KeyGenerator.GetInstance(KeyProperties.KeyAlgorithmAes, "AndroidKeyStore");

            keyStore.Load(null);
            // SetUserAuthenticationRequired(true) makes use of the key need user authentication,
            // which ties the cipher to the prompt. The block mode and padding here must match the
            // transformation string in CipherInit.
            keyGenerator.Init(new KeyGenParameterSpec.Builder(
                    KEY_NAME,
                    KeyStorePurpose.Encrypt | KeyStorePurpose.Decrypt)
                .SetBlockModes(KeyProperties.BlockModeCbc)
                .SetUserAuthenticationRequired(true)
                .SetEncryptionPaddings(KeyProperties.EncryptionPaddingPkcs7)
                .Build());

            keyGenerator.GenerateKey();

            return keyStore;
        }
    }

    /// <summary>
    /// Turns BiometricPrompt callbacks into a result on the completion source it was given: true on
    /// success, false on a failed match, an error or Cancel, and no result on help messages.
    /// </summary>
    public class BiometricHandler
        : BiometricPrompt.AuthenticationCallback
    {
        readonly Context _activity;
        readonly TaskCompletionSource<bool> _taskCompletionSource;
        IBiometricService BiometricService => global::Dralevik.Mobile.Services.DependencyService.Container.Resolve<IBiometricService>();

        public BiometricHandler(Context activity, TaskCompletionSource<bool> taskCompletionSource)
        {
            _activity = activity;
            _taskCompletionSource = taskCompletionSource;
        }

        /// <summary>
        /// The negative button completes the task with false, so Cancel closes the prompt and ends
        /// the authentication.
        /// </summary>
        public void StartAuthentication(BiometricPrompt.CryptoObject cryptoObject)
        {
            // MainActivity.Instance is passed as the executor for the Cancel listener.
            var prompt = new BiometricPrompt.Builder(_activity)
                            .SetTitle(AppResources.BuyWithTormeTor)
                            .SetNegativeButton(AppResources.Cancel,
                                MainActivity.Instance,
                                new ClickListener(() => _taskCompletionSource?.TrySetResult(false)))
                            .Build();

            // A new CancellationSignal is created and not kept, so nothing here can cancel the
            // prompt; callbacks run on the context's main executor.
            prompt.Authenticate(cryptoObject,
                                new CancellationSignal(),
                                _activity.MainExecutor,
                                this);
        }

        public override void OnAuthenticationSucceeded(BiometricPrompt.AuthenticationResult result)
        {
            base.OnAuthenticationSucceeded(result);
            _taskCompletionSource?.TrySetResult(true);
        }

        /// <summary>
        /// Called when a finger is read but not recognized. Completing false here gives the caller
        /// false on the first mismatch, and any later callbacks are ignored.
        /// </summary>
        public override void OnAuthenticationFailed()
        {
            base.OnAuthenticationFailed();
            _taskCompletionSource?.TrySetResult(false);
        }

        /// <summary>
        /// The task becomes false if it is still pending, after the error code and message are
        /// logged.
        /// </summary>
        public override void OnAuthenticationError(BiometricErrorCode errorCode, Java.Lang.ICharSequence errString)
        {
            base.OnAuthenticationError(errorCode, errString);
            Logger.LogError($"{nameof(OnAuthenticationError)} Code:{errorCode} String:{errString}");
            _taskCompletionSource?.TrySetResult(false);
        }

        /// <summary>
        /// Only logs; the task stays pending and the prompt goes on.
        /// </summary>
        public override void OnAuthenticationHelp(BiometricAcquiredStatus helpCode, Java.Lang.ICharSequence helpString)
        {
            base.OnAuthenticationHelp(helpCode, helpString);
            Logger.LogError($"{nameof(OnAuthenticationHelp)} Status:{helpCode} String:{helpString}");
        }
    }

    /// <summary>
    /// Wraps an Action as a Java dialog click listener; the dialog and button index are ignored.
    /// </summary>
    public class ClickListener
        : Java.Lang.Object, IDialogInterfaceOnClickListener
    {
        readonly Action _action;

        public ClickListener(Action action)
        {
            _action = action;
        }

        public void OnClick(IDialogInterface dialog, int which)
        {
            _action?.Invoke();
        }
    }
}
