/*
 * Exposes a Java interface that stores authentication data so managed code can call it through the
 * Android runtime.
 */
namespace Syravo.Chat
{
    /// <summary>
    /// Binds to the Java type syravo/chat/AuthenticationStorage and routes calls through the named
    /// invoker class.
    /// </summary>
    [Android.Runtime.Register("syravo/chat/AuthenticationStorage", "", "Syravo.Chat.IAuthenticationStorageInvoker")]
    public interface IAuthenticationStorage : Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable
    {

    	[global::Android.Runtime.Register ("clearAuthenticationWrapper", "()V", "GetClearAuthenticationWrapperHandler:Syravo.Chat.IAuthenticationStorageInvoker, ChatProvider")]
    	void ClearAuthenticationWrapper ();

    	/// <summary>
    	/// JNI signature returns an untyped Java object, so callers must cast it.
    	/// </summary>
    	[global::Android.Runtime.Register ("loadAuthenticationWrapper", "()Ljava/lang/Object;", "GetLoadAuthenticationWrapperHandler:Syravo.Chat.IAuthenticationStorageInvoker, ChatProvider")]
    	global::Java.Lang.Object LoadAuthenticationWrapper ();

    }
}
