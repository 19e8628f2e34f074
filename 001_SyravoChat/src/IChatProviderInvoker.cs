/*
 * Wraps a Java object that implements syravo/chat/ChatProvider so managed code can call its chat
 * operations, and routes Java calls to whichever managed IChatProvider a handle maps to. For
 * outbound calls, each public member looks up its Java method ID on first use against the object's
 * own class, packs the arguments into a stack-allocated JValue array, calls through JNI and wraps
 * any returned reference as a managed peer. For inbound calls, each static n_ method turns the raw
 * JNI handles back into managed objects and forwards to the IChatProvider member of the same name,
 * through a delegate its Get...Handler companion builds once and caches. The constructor must run
 * first: it checks the handle's Java type and takes a global reference to the object's class,
 * which every method-ID lookup uses and which Dispose releases.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat
{
    /// <summary>
    /// Maps this managed type to the Java interface syravo/chat/ChatProvider; DoNotGenerateAcw=true
    /// tells the Android build not to emit a Java callable wrapper class for it, because it only
    /// wraps Java objects that already exist.
    /// </summary>
    [Android.Runtime.Register("syravo/chat/ChatProvider", DoNotGenerateAcw=true)]
    internal class IChatProviderInvoker : Java.Lang.Object, global::Syravo.Chat.IChatProvider, Android.Runtime.IJavaObject, global::System.IDisposable, Java.Interop.IJavaPeerable
    {
        /// <summary>
        /// Shared by every instance: binds the JNI type name to this managed type, and
        /// java_class_ref reads the interface's class handle from it. It is static and readonly, so
        /// the lookup it carries is set up once per process rather than per wrapped object.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/ChatProvider", typeof (IChatProviderInvoker));

        /// <summary>
        /// Global reference to the runtime class of the wrapped Java object, not of the interface,
        /// so GetMethodID finds the concrete implementation. It is set in the constructor and
        /// released in Dispose; every method-ID lookup below depends on it being non-zero.
        /// </summary>
        IntPtr class_ref;

        /// <summary><para>Returns the current chat state. This can then be used to determine if the chat is ended, or to query for the <see cref="P:Syravo.Chat.ChatState.Queue" />. If no chat has been requested, <c>null</c> will be returned.</para></summary>
        /// <returns>
        /// <para>The current chat state.</para>
        /// </returns>
        /// <java-name>getChatState</java-name>
        public global::Syravo.Chat.ChatState ChatState
        {
            get
            {
                // The method ID is looked up only on the first call and kept in an instance field,
                // so later calls skip the reflective JNI lookup. The descriptor
                // "()Lsyravo/chat/ChatState;" means no arguments and a ChatState object returned.
                if (id_getChatState == IntPtr.Zero)
                    id_getChatState = JNIEnv.GetMethodID(class_ref, "getChatState", "()Lsyravo/chat/ChatState;");
                // TransferLocalRef hands the local reference returned by the call to the wrapper,
                // which then owns and frees it, so nothing is left in the JNI local-reference
                // table. A Java null comes back as a zero handle and the property yields null.
                return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatState>(JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_getChatState), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary><para>Clears department. <see cref="!:SyravoCallback.onSuccess(response)" /> is called with <c>null</c> value.</para></summary>
        /// <java-name>clearDepartment</java-name>
        public unsafe void ClearDepartment(global::Com.Syravo.Service.SyravoCallback p0)
        {
            // Descriptor "(Lcom/syravo/service/SyravoCallback;)V" is one object argument and a
            // void return; the outcome reaches the caller only through the callback, not through a
            // return value.
            if (id_clearDepartment_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
                id_clearDepartment_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID(class_ref, "clearDepartment", "(Lcom/syravo/service/SyravoCallback;)V");
            // One JValue slot, matching the single parameter in the descriptor; the array lives on
            // the stack only for this call, so no heap allocation or cleanup is needed.
            JValue* __args = stackalloc JValue[1];
            // A null callback is sent as a zero handle, which Java sees as null; otherwise the
            // peer's existing handle is passed and no new reference is created, so nothing needs
            // deleting afterwards.
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            // Invokes on this wrapper's own Handle, the Java ChatProvider instance, using the ID
            // cached above.
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_clearDepartment_Lcom_syravo_service_SyravoCallback_, __args);
        }

        /// <summary>
        /// <para>Deletes a failed message which failed because of a network error. A failed <see cref="T:Syravo.Chat.Message" /> can be resent again<see cref="M:Syravo.Chat.ChatProvider.ResendFailedMessage(System.String)" />.</para>
        /// </summary>
        /// <returns>
        /// <para><c>true</c> if the message was found and deleted successfully, <c>false</c> otherwise</para>
        /// </returns>
        /// <java-name>deleteFailedMessage</java-name>
        public unsafe bool DeleteFailedMessage(string p0)
        {
            // Descriptor "(Ljava/lang/String;)Z" takes a string and returns a Java boolean, which
            // CallBooleanMethod converts to a C# bool.
            if (id_deleteFailedMessage_Ljava_lang_String_ == IntPtr.Zero)
                id_deleteFailedMessage_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "deleteFailedMessage", "(Ljava/lang/String;)Z");
            // A managed string has no Java handle, so a new Java string is created here as a local
            // reference; this method owns it and must free it.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(native_p0);
            // The result is stored before the string is released so the cleanup step can run and
            // the value still be returned.
            bool __ret = JNIEnv.CallBooleanMethod(((global::Java.Lang.Object)this).Handle, id_deleteFailedMessage_Ljava_lang_String_, __args);
            // Frees the Java string right after the call instead of waiting for the thread to
            // leave native code; on a long-lived thread, repeated calls would otherwise pile up
            // local references.
            JNIEnv.DeleteLocalRef(native_p0);
            return __ret;
        }

        /// <summary><para>Ends the chat. This will inform Syravo that the chat is no longer needed by this client. The chat will be marked as ended as a result.</para></summary>
        /// <java-name>endChat</java-name>
        public unsafe void EndChat(global::Com.Syravo.Service.SyravoCallback p0)
        {
            // Same shape as ClearDepartment: one nullable callback, void return, method ID cached
            // on first use.
            if (id_endChat_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
                id_endChat_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID(class_ref, "endChat", "(Lcom/syravo/service/SyravoCallback;)V");
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_endChat_Lcom_syravo_service_SyravoCallback_, __args);
        }

        /// <summary><para>Gets the chat info including the customer details and department etc.</para></summary>
        /// <java-name>getChatInfo</java-name>
        public unsafe void GetChatInfo(global::Com.Syravo.Service.SyravoCallback p0)
        {
            // The chat info is not returned here; the Java side delivers it through the callback
            // passed in, so a null callback leaves the caller with no way to receive it.
            if (id_getChatInfo_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
                id_getChatInfo_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID(class_ref, "getChatInfo", "(Lcom/syravo/service/SyravoCallback;)V");
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_getChatInfo_Lcom_syravo_service_SyravoCallback_, __args);
        }

        /// <summary><para>Observe chat state.<see cref="P:Syravo.Chat.Observer.State" /> will be invoked</para></summary>
        /// <java-name>observeChatState</java-name>
        public unsafe void ObserveChatState(global::Syravo.Chat.ObservationScope p0, global::Syravo.Chat.IObserver p1)
        {
            // Two object arguments in the order of the descriptor: the observation scope first,
            // then the observer; swapping them in the JValue array would mismatch the Java
            // signature.
            if (id_observeChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ == IntPtr.Zero)
                id_observeChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ = JNIEnv.GetMethodID(class_ref, "observeChatState", "(Lsyravo/chat/ObservationScope;Lsyravo/chat/Observer;)V");
            // Two slots for the two parameters; each is either the peer's handle or zero for null.
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            __args[1] = new JValue(p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_observeChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_, __args);
        }

        /// <summary><para>Request the chat.</para></summary>
        /// <java-name>requestChat</java-name>
        public void RequestChat()
        {
            // Descriptor "()V": no arguments, so no JValue array is built and the overload of
            // CallVoidMethod without arguments is used.
            if (id_requestChat == IntPtr.Zero)
                id_requestChat = JNIEnv.GetMethodID(class_ref, "requestChat", "()V");
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_requestChat);
        }

        /// <summary>
        /// <para>Resends a failed file which failed because of a network error. A failed <see cref="T:Syravo.Chat.ChatLog.AttachmentMessage" /> can be deleted in case the user no longer wants to send the file again<see cref="M:Syravo.Chat.ChatProvider.DeleteFailedMessage(System.String)" />.</para>
        /// </summary>
        /// <java-name>resendFailedFile</java-name>
        public unsafe global::Syravo.Chat.ChatLog.AttachmentMessage ResendFailedFile(string p0, global::Syravo.Chat.IFileUploadListener p1)
        {
            // The "$" in "ChatLog$AttachmentMessage" is how JNI names the nested class
            // AttachmentMessage inside ChatLog; the method takes a string and a listener and
            // returns that attachment object.
            if (id_resendFailedFile_Ljava_lang_String_Lsyravo_chat_FileUploadListener_ == IntPtr.Zero)
                id_resendFailedFile_Ljava_lang_String_Lsyravo_chat_FileUploadListener_ = JNIEnv.GetMethodID(class_ref, "resendFailedFile", "(Ljava/lang/String;Lsyravo/chat/FileUploadListener;)Lsyravo/chat/ChatLog$AttachmentMessage;");
            // The string argument becomes a local reference owned here, while the listener's
            // existing handle is borrowed; only the string is deleted at the end.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(native_p0);
            __args[1] = new JValue(p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
            // The returned attachment's local reference is handed to the managed wrapper, and the
            // string is freed only after this line so it stays valid for the duration of the call.
            global::Syravo.Chat.ChatLog.AttachmentMessage __ret = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatLog.AttachmentMessage>(JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_resendFailedFile_Ljava_lang_String_Lsyravo_chat_FileUploadListener_, __args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef(native_p0);
            return __ret;
        }

        /// <summary>
        /// <para>Resends a failed message which failed because of a network error. A failed <see cref="T:Syravo.Chat.ChatLog.Message" /> can be deleted in case the user no longer wants to send the message again<see cref="M:Syravo.Chat.ChatProvider.DeleteFailedMessage(System.String)" />.</para>
        /// </summary>
        /// <java-name>resendFailedMessage</java-name>
        public unsafe global::Syravo.Chat.ChatLog.Message ResendFailedMessage(string p0)
        {
            // Takes a string and returns a ChatLog$Message; the same create-call-free pattern for
            // the string as in DeleteFailedMessage.
            if (id_resendFailedMessage_Ljava_lang_String_ == IntPtr.Zero)
                id_resendFailedMessage_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "resendFailedMessage", "(Ljava/lang/String;)Lsyravo/chat/ChatLog$Message;");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(native_p0);
            // The result is wrapped and stored before the string argument is deleted on the next
            // line, so freeing the input cannot affect the returned object.
            global::Syravo.Chat.ChatLog.Message __ret = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatLog.Message>(JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_resendFailedMessage_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef(native_p0);
            return __ret;
        }

        /// <summary><para>Send a comment for the current <see cref="T:Syravo.Chat.ChatState" /> - Optional</para></summary>
        /// <java-name>sendChatComment</java-name>
        public unsafe void SendChatComment(string p0, global::Com.Syravo.Service.SyravoCallback p1)
        {
            // Descriptor pairs a string with a callback; only the string needs a new reference and
            // matching delete, as the callback's handle is borrowed from its peer.
            if (id_sendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
                id_sendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID(class_ref, "sendChatComment", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(native_p0);
            __args[1] = new JValue(p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_sendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_, __args);
            // Frees the Java string created for the comment once the void call has returned.
            JNIEnv.DeleteLocalRef(native_p0);
        }

        /// <summary><para>Send a <see cref="T:Syravo.Chat.ChatRating" /> for the current <see cref="T:Syravo.Chat.ChatState" /> - Optional</para></summary>
        /// <java-name>sendChatRating</java-name>
        public unsafe void SendChatRating(global::Syravo.Chat.ChatRating p0, global::Com.Syravo.Service.SyravoCallback p1)
        {
            // Both arguments are existing Java peers, so no references are created and nothing
            // needs freeing after the call.
            if (id_sendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
                id_sendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID(class_ref, "sendChatRating", "(Lsyravo/chat/ChatRating;Lcom/syravo/service/SyravoCallback;)V");
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            __args[1] = new JValue(p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_sendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_, __args);
        }

        /// <summary>
        /// <para>Send an email transcript to the specified <paramref name="p0" />
        /// </para>
        /// </summary>
        /// <java-name>sendEmailTranscript</java-name>
        public unsafe void SendEmailTranscript(string p0, global::Com.Syravo.Service.SyravoCallback p1)
        {
            // Same string-plus-callback shape as SendChatComment; the first argument is converted
            // to a Java string for the call and freed after it.
            if (id_sendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
                id_sendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID(class_ref, "sendEmailTranscript", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(native_p0);
            __args[1] = new JValue(p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_sendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_, __args);
            JNIEnv.DeleteLocalRef(native_p0);
        }

        /// <summary><para>Sends a file to the chat agent.</para></summary>
        /// <java-name>sendFile</java-name>
        public unsafe global::Syravo.Chat.ChatLog.AttachmentMessage SendFile(global::Java.IO.File p0, global::Syravo.Chat.IFileUploadListener p1)
        {
            // Both arguments are already Java objects, a File and a listener, so no string
            // conversion is needed and the result can be returned directly without any cleanup
            // step.
            if (id_sendFile_Ljava_io_File_Lsyravo_chat_FileUploadListener_ == IntPtr.Zero)
                id_sendFile_Ljava_io_File_Lsyravo_chat_FileUploadListener_ = JNIEnv.GetMethodID(class_ref, "sendFile", "(Ljava/io/File;Lsyravo/chat/FileUploadListener;)Lsyravo/chat/ChatLog$AttachmentMessage;");
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            __args[1] = new JValue(p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
            // The attachment reference returned by Java is handed over with TransferLocalRef, so
            // the wrapper frees it and this method keeps no local reference.
            return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatLog.AttachmentMessage>(JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_sendFile_Ljava_io_File_Lsyravo_chat_FileUploadListener_, __args), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary><para>Sends a <see cref="T:Syravo.Chat.ChatLog.Message" /> to the chat agent, this message will eventually appear in <see cref="T:Syravo.Chat.ChatLog" />. We allow to send messages only when the chat is in <see cref="!:CHATTING" /> or <see cref="!:QUEUED" /> state.</para></summary>
        /// <java-name>sendMessage</java-name>
        public unsafe global::Syravo.Chat.ChatLog.Message SendMessage(string p0)
        {
            // Returns the ChatLog$Message created for the text; the Java string built from the
            // argument is freed only after the result is wrapped.
            if (id_sendMessage_Ljava_lang_String_ == IntPtr.Zero)
                id_sendMessage_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "sendMessage", "(Ljava/lang/String;)Lsyravo/chat/ChatLog$Message;");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(native_p0);
            global::Syravo.Chat.ChatLog.Message __ret = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatLog.Message>(JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_sendMessage_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.DeleteLocalRef(native_p0);
            return __ret;
        }

        /// <java-name>sendOfflineForm</java-name>
        public unsafe void SendOfflineForm(global::Syravo.Chat.OfflineForm p0, global::Com.Syravo.Service.SyravoCallback p1)
        {
            // Two existing peers, an OfflineForm and a callback, with a void return; nothing to
            // free afterwards.
            if (id_sendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
                id_sendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID(class_ref, "sendOfflineForm", "(Lsyravo/chat/OfflineForm;Lcom/syravo/service/SyravoCallback;)V");
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            __args[1] = new JValue(p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_sendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_, __args);
        }

        /// <summary><para>Sets the department, this should be set until the chat has been ended/started. If the department is null, it will return an error, use <see cref="M:Syravo.Chat.ChatProvider.ClearDepartment(Com.Syravo.Service.SyravoCallback)" /> instead.</para></summary>
        /// <java-name>setDepartment</java-name>
        public unsafe void SetDepartment(string p0, global::Com.Syravo.Service.SyravoCallback p1)
        {
            // This overload passes the department as a string; Java tells it apart from the long
            // overload by descriptor, so each keeps its own cached method ID.
            if (id_setDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
                id_setDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID(class_ref, "setDepartment", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V");
            // Converts the department string to a Java string owned by this method and freed after
            // the call.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(native_p0);
            __args[1] = new JValue(p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_, __args);
            JNIEnv.DeleteLocalRef(native_p0);
        }

        /// <summary><para>Sets the department, this should be set until the chat has been ended/started. If the department is null, it will return an error, use <see cref="M:Syravo.Chat.ChatProvider.ClearDepartment(Com.Syravo.Service.SyravoCallback)" /> instead.</para></summary>
        /// <java-name>setDepartment</java-name>
        public unsafe void SetDepartment(long p0, global::Com.Syravo.Service.SyravoCallback p1)
        {
            // Descriptor "(JLcom/syravo/service/SyravoCallback;)V": "J" is a Java long, so the
            // 64-bit value is passed by value with no reference to manage.
            if (id_setDepartment_JLcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
                id_setDepartment_JLcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID(class_ref, "setDepartment", "(JLcom/syravo/service/SyravoCallback;)V");
            JValue* __args = stackalloc JValue[2];
            // The long goes straight into the JValue; unlike the string overload there is nothing
            // to create or delete.
            __args[0] = new JValue(p0);
            __args[1] = new JValue(p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setDepartment_JLcom_syravo_service_SyravoCallback_, __args);
        }

        /// <summary><para>Sets the user is typing or not. Called whenever a <see cref="T:Android.Text.TextWatcher" /> will trigger events.</para></summary>
        /// <java-name>setTyping</java-name>
        public unsafe void SetTyping(bool p0)
        {
            // Descriptor "(Z)V": a single Java boolean and a void return.
            if (id_setTyping_Z == IntPtr.Zero)
                id_setTyping_Z = JNIEnv.GetMethodID(class_ref, "setTyping", "(Z)V");
            JValue* __args = stackalloc JValue[1];
            // The bool is stored in the JValue as a Java boolean; no reference handling is needed.
            __args[0] = new JValue(p0);
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setTyping_Z, __args);
        }

        /// <summary>
        /// Handle of the interface class syravo/chat/ChatProvider taken from the shared peer
        /// members; Validate uses it for the type check, while class_ref holds the object's
        /// concrete class.
        /// </summary>
        static IntPtr java_class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Hidden from the debugger and the editor's member list; gives the base class the static
        /// peer members shared by every instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Supplies this wrapper's per-instance class reference to the base Java.Lang.Object.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        /// <summary>
        /// Supplies the managed peer type recorded in the shared peer members.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }
        /// <summary>
        /// Wraps a raw handle as IChatProvider through the library lookup; the transfer argument
        /// tells it whether it takes ownership of the handle.
        /// </summary>
        public static global::Syravo.Chat.IChatProvider GetObject(
            System.IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatProvider>(handle, transfer);
        }

        /// <summary>
        /// Static so it can run inside the base-constructor call, before any base setup happens
        /// with a handle of the wrong type.
        /// </summary>
        static IntPtr Validate(IntPtr handle)
        {
            // Throws InvalidCastException naming both the object's actual Java class and the
            // expected interface when the object does not implement syravo/chat/ChatProvider.
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException(string.Format (
                    "Unable to convert instance of type '{0}' to type '{1}'.",
                    JNIEnv.GetClassNameFromInstance(handle),
                    "syravo.chat.ChatProvider"));
            // Returns the same handle unchanged, so it can be passed straight on to the base
            // constructor.
            return handle;
        }

        /// <summary>
        /// Releases the class reference before the base class disposes the wrapped object handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The zero check keeps a second Dispose from deleting the same global reference twice.
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(class_ref);
            // Cleared after the delete so any later check sees that the reference is gone.
            class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Validate runs as part of the base-constructor argument, so a mismatched handle throws
        /// before this body runs and no class reference is taken.
        /// </summary>
        public IChatProviderInvoker(IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // GetObjectClass returns a local reference that is only valid for the current native
            // frame and thread.
            IntPtr local_ref = JNIEnv.GetObjectClass(((global::Java.Lang.Object) this).Handle);
            // A global reference survives past this call and can be used from any thread, which
            // the cached method-ID lookups later rely on.
            class_ref = JNIEnv.NewGlobalRef(local_ref);
            // The local reference is no longer needed once the global one exists, so it is freed
            // at once.
            JNIEnv.DeleteLocalRef(local_ref);
        }

        /// <summary>
        /// Static and shared by all instances; holds the delegate the Java side calls for
        /// getChatState, built once by the getter below.
        /// </summary>
        private static Delegate cb_getChatState;
#pragma warning disable 0169
        /// <summary>
        /// Lazily creates the native-callable delegate on first request and returns the same
        /// instance afterwards. The cast type's name encodes the signature: "PP" for the JNI
        /// environment and the this handle, "_L" for an object return.
        /// </summary>
        private static Delegate GetGetChatStateHandler()
        {
            if (cb_getChatState == null)
                cb_getChatState = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L) n_GetChatState);
            return cb_getChatState;
        }

        /// <summary>
        /// Entry point when Java calls getChatState on an object that maps to a managed
        /// implementation. DoNotTransfer is used because the handles belong to the calling JNI
        /// frame, not to this code.
        /// </summary>
        static IntPtr n_GetChatState(IntPtr jnienv, IntPtr native__this)
        {
            global::Syravo.Chat.IChatProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The managed ChatState is turned into a local JNI handle, which Java receives as the
            // return value; a null state yields a zero handle, that is a Java null.
            return JNIEnv.ToLocalJniHandle(__this.ChatState);
        }
#pragma warning restore 0169

        /// <summary>
        /// Per-instance cache of the getChatState method ID, zero until the property first runs.
        /// </summary>
        IntPtr id_getChatState;
        /// <summary>
        /// Delegate cache for clearDepartment; "PPL_V" means the two standard pointers, one object
        /// argument, void return.
        /// </summary>
        private static Delegate cb_clearDepartment_Lcom_syravo_service_SyravoCallback_;
#pragma warning disable 0169
        private static Delegate GetClearDepartment_Lcom_syravo_service_SyravoCallback_Handler()
        {
            if (cb_clearDepartment_Lcom_syravo_service_SyravoCallback_ == null)
                cb_clearDepartment_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V) n_ClearDepartment_Lcom_syravo_service_SyravoCallback_);
            return cb_clearDepartment_Lcom_syravo_service_SyravoCallback_;
        }

        /// <summary>
        /// Wraps the Java callback handle as a borrowed peer and forwards it to the managed
        /// ClearDepartment.
        /// </summary>
        static void n_ClearDepartment_Lcom_syravo_service_SyravoCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Syravo.Chat.IChatProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Syravo.Service.SyravoCallback p0 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.ClearDepartment(p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Per-instance method-ID cache used by ClearDepartment above.
        /// </summary>
        IntPtr id_clearDepartment_Lcom_syravo_service_SyravoCallback_;
        /// <summary>
        /// Delegate cache for deleteFailedMessage; "_Z" marks the boolean return.
        /// </summary>
        private static Delegate cb_deleteFailedMessage_Ljava_lang_String_;
#pragma warning disable 0169
        private static Delegate GetDeleteFailedMessage_Ljava_lang_String_Handler()
        {
            if (cb_deleteFailedMessage_Ljava_lang_String_ == null)
                cb_deleteFailedMessage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_Z) n_DeleteFailedMessage_Ljava_lang_String_);
            return cb_deleteFailedMessage_Ljava_lang_String_;
        }

        /// <summary>
        /// The Java string is read into a managed string without taking ownership, and the managed
        /// bool result goes back to Java as its boolean return.
        /// </summary>
        static bool n_DeleteFailedMessage_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Syravo.Chat.IChatProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            return __this.DeleteFailedMessage(p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method-ID cache for DeleteFailedMessage.
        /// </summary>
        IntPtr id_deleteFailedMessage_Ljava_lang_String_;
        /// <summary>
        /// Delegate cache for endChat, same "PPL_V" shape as clearDepartment.
        /// </summary>
        private static Delegate cb_endChat_Lcom_syravo_service_SyravoCallback_;
#pragma warning disable 0169
        private static Delegate GetEndChat_Lcom_syravo_service_SyravoCallback_Handler()
        {
            if (cb_endChat_Lcom_syravo_service_SyravoCallback_ == null)
                cb_endChat_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V) n_EndChat_Lcom_syravo_service_SyravoCallback_);
            return cb_endChat_Lcom_syravo_service_SyravoCallback_;
        }

        /// <summary>
        /// Forwards Java's endChat to the managed EndChat with the callback wrapped as a borrowed
        /// peer.
        /// </summary>
        static void n_EndChat_Lcom_syravo_service_SyravoCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Syravo.Chat.IChatProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Syravo.Service.SyravoCallback p0 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.EndChat(p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method-ID cache for EndChat.
        /// </summary>
        IntPtr id_endChat_Lcom_syravo_service_SyravoCallback_;
        /// <summary>
        /// Delegate cache for getChatInfo, one object argument and no return.
        /// </summary>
        private static Delegate cb_getChatInfo_Lcom_syravo_service_SyravoCallback_;
#pragma warning disable 0169
        private static Delegate GetGetChatInfo_Lcom_syravo_service_SyravoCallback_Handler()
        {
            if (cb_getChatInfo_Lcom_syravo_service_SyravoCallback_ == null)
                cb_getChatInfo_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V) n_GetChatInfo_Lcom_syravo_service_SyravoCallback_);
            return cb_getChatInfo_Lcom_syravo_service_SyravoCallback_;
        }

        /// <summary>
        /// The managed GetChatInfo reports back through the callback, so this entry point returns
        /// nothing to Java.
        /// </summary>
        static void n_GetChatInfo_Lcom_syravo_service_SyravoCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Syravo.Chat.IChatProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Syravo.Service.SyravoCallback p0 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.GetChatInfo(p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method-ID cache for GetChatInfo.
        /// </summary>
        IntPtr id_getChatInfo_Lcom_syravo_service_SyravoCallback_;
        /// <summary>
        /// Delegate cache for observeChatState; "PPLL_V" means two object arguments and a void
        /// return.
        /// </summary>
        private static Delegate cb_observeChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
#pragma warning disable 0169
        private static Delegate GetObserveChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_Handler()
        {
            if (cb_observeChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ == null)
                cb_observeChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_V) n_ObserveChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_);
            return cb_observeChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
        }

        /// <summary>
        /// Both arguments are wrapped in order, scope then observer, before forwarding.
        /// </summary>
        static void n_ObserveChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Syravo.Chat.IChatProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Syravo.Chat.ObservationScope p0 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ObservationScope>(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Syravo.Chat.IObserver p1 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IObserver>(native_p1, JniHandleOwnership.DoNotTransfer);
            __this.ObserveChatState(p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method-ID cache for ObserveChatState.
        /// </summary>
        IntPtr id_observeChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
        /// <summary>
        /// Delegate cache for requestChat; "PP_V" means no arguments beyond the two standard
        /// pointers.
        /// </summary>
        private static Delegate cb_requestChat;
#pragma warning disable 0169
        /// <summary>
        /// Marked Obsolete, as is the entry point below, so uses of either produce a compiler
        /// warning.
        /// </summary>
        [Obsolete]
        private static Delegate GetRequestChatHandler()
        {
            if (cb_requestChat == null)
                cb_requestChat = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V) n_RequestChat);
            return cb_requestChat;
        }

        /// <summary>
        /// Forwards Java's argument-less requestChat to the managed RequestChat.
        /// </summary>
        [Obsolete]
        static void n_RequestChat(IntPtr jnienv, IntPtr native__this)
        {
            global::Syravo.Chat.IChatProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.RequestChat();
        }
#pragma warning restore 0169

        /// <summary>
        /// Method-ID cache for RequestChat.
        /// </summary>
        IntPtr id_requestChat;
        /// <summary>
        /// Delegate cache for resendFailedFile: two object arguments and an object return, hence
        /// "PPLL_L".
        /// </summary>
        private static Delegate cb_resendFailedFile_Ljava_lang_String_Lsyravo_chat_FileUploadListener_;
#pragma warning disable 0169
        private static Delegate GetResendFailedFile_Ljava_lang_String_Lsyravo_chat_FileUploadListener_Handler()
        {
            if (cb_resendFailedFile_Ljava_lang_String_Lsyravo_chat_FileUploadListener_ == null)
                cb_resendFailedFile_Ljava_lang_String_Lsyravo_chat_FileUploadListener_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_L) n_ResendFailedFile_Ljava_lang_String_Lsyravo_chat_FileUploadListener_);
            return cb_resendFailedFile_Ljava_lang_String_Lsyravo_chat_FileUploadListener_;
        }

        /// <summary>
        /// Converts the string and listener, calls the managed ResendFailedFile and returns the
        /// attachment to Java as a local handle.
        /// </summary>
        static IntPtr n_ResendFailedFile_Ljava_lang_String_Lsyravo_chat_FileUploadListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Syravo.Chat.IChatProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Syravo.Chat.IFileUploadListener p1 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IFileUploadListener>(native_p1, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(__this.ResendFailedFile(p0, p1));
        }
#pragma warning restore 0169

        /// <summary>
        /// Method-ID cache for ResendFailedFile.
        /// </summary>
        IntPtr id_resendFailedFile_Ljava_lang_String_Lsyravo_chat_FileUploadListener_;
        /// <summary>
        /// Delegate cache for resendFailedMessage: one string argument, object return.
        /// </summary>
        private static Delegate cb_resendFailedMessage_Ljava_lang_String_;
#pragma warning disable 0169
        private static Delegate GetResendFailedMessage_Ljava_lang_String_Handler()
        {
            if (cb_resendFailedMessage_Ljava_lang_String_ == null)
                cb_resendFailedMessage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L) n_ResendFailedMessage_Ljava_lang_String_);
            return cb_resendFailedMessage_Ljava_lang_String_;
        }

        /// <summary>
        /// The returned message is turned into a local handle for Java; a null result becomes a
        /// Java null.
        /// </summary>
        static IntPtr n_ResendFailedMessage_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Syravo.Chat.IChatProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(__this.ResendFailedMessage(p0));
        }
#pragma warning restore 0169

        /// <summary>
        /// Method-ID cache for ResendFailedMessage.
        /// </summary>
        IntPtr id_resendFailedMessage_Ljava_lang_String_;
        /// <summary>
        /// Delegate cache for sendChatComment: string plus callback, void return.
        /// </summary>
        private static Delegate cb_sendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
#pragma warning disable 0169
        private static Delegate GetSendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler()
        {
            if (cb_sendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == null)
                cb_sendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_V) n_SendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_);
            return cb_sendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
        }

        /// <summary>
        /// Reads the comment string and wraps the callback, then forwards both in order.
        /// </summary>
        static void n_SendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Syravo.Chat.IChatProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback>(native_p1, JniHandleOwnership.DoNotTransfer);
            __this.SendChatComment(p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method-ID cache for SendChatComment.
        /// </summary>
        IntPtr id_sendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
        /// <summary>
        /// Delegate cache for sendChatRating: two object arguments, void return.
        /// </summary>
        private static Delegate cb_sendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_;
#pragma warning disable 0169
        private static Delegate GetSendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_Handler()
        {
            if (cb_sendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_ == null)
                cb_sendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_V) n_SendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_);
            return cb_sendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_;
        }

        /// <summary>
        /// Wraps the rating and callback as borrowed peers before calling the managed
        /// SendChatRating.
        /// </summary>
        static void n_SendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Syravo.Chat.IChatProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Syravo.Chat.ChatRating p0 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatRating>(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback>(native_p1, JniHandleOwnership.DoNotTransfer);
            __this.SendChatRating(p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method-ID cache for SendChatRating.
        /// </summary>
        IntPtr id_sendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_;
        /// <summary>
        /// Delegate cache for sendEmailTranscript, same shape as sendChatComment.
        /// </summary>
        private static Delegate cb_sendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
#pragma warning disable 0169
        private static Delegate GetSendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler()
        {
            if (cb_sendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == null)
                cb_sendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_V) n_SendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_);
            return cb_sendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
        }

        /// <summary>
        /// Reads the string argument and wraps the callback, then forwards to the managed
        /// SendEmailTranscript.
        /// </summary>
        static void n_SendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Syravo.Chat.IChatProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback>(native_p1, JniHandleOwnership.DoNotTransfer);
            __this.SendEmailTranscript(p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method-ID cache for SendEmailTranscript.
        /// </summary>
        IntPtr id_sendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
        /// <summary>
        /// Delegate cache for sendFile: File and listener in, attachment out.
        /// </summary>
        private static Delegate cb_sendFile_Ljava_io_File_Lsyravo_chat_FileUploadListener_;
#pragma warning disable 0169
        private static Delegate GetSendFile_Ljava_io_File_Lsyravo_chat_FileUploadListener_Handler()
        {
            if (cb_sendFile_Ljava_io_File_Lsyravo_chat_FileUploadListener_ == null)
                cb_sendFile_Ljava_io_File_Lsyravo_chat_FileUploadListener_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_L) n_SendFile_Ljava_io_File_Lsyravo_chat_FileUploadListener_);
            return cb_sendFile_Ljava_io_File_Lsyravo_chat_FileUploadListener_;
        }

        /// <summary>
        /// Wraps the Java File and listener, then returns the managed result to Java as a local
        /// handle.
        /// </summary>
        static IntPtr n_SendFile_Ljava_io_File_Lsyravo_chat_FileUploadListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Syravo.Chat.IChatProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Java.IO.File p0 = global::Java.Lang.Object.GetObject<global::Java.IO.File>(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Syravo.Chat.IFileUploadListener p1 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IFileUploadListener>(native_p1, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(__this.SendFile(p0, p1));
        }
#pragma warning restore 0169

        /// <summary>
        /// Method-ID cache for SendFile.
        /// </summary>
        IntPtr id_sendFile_Ljava_io_File_Lsyravo_chat_FileUploadListener_;
        /// <summary>
        /// Delegate cache for sendMessage: string in, message object out.
        /// </summary>
        private static Delegate cb_sendMessage_Ljava_lang_String_;
#pragma warning disable 0169
        private static Delegate GetSendMessage_Ljava_lang_String_Handler()
        {
            if (cb_sendMessage_Ljava_lang_String_ == null)
                cb_sendMessage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L) n_SendMessage_Ljava_lang_String_);
            return cb_sendMessage_Ljava_lang_String_;
        }

        /// <summary>
        /// Reads the message text, forwards it, and hands the resulting message back as a local
        /// handle.
        /// </summary>
        static IntPtr n_SendMessage_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Syravo.Chat.IChatProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(__this.SendMessage(p0));
        }
#pragma warning restore 0169

        /// <summary>
        /// Method-ID cache for SendMessage.
        /// </summary>
        IntPtr id_sendMessage_Ljava_lang_String_;
        /// <summary>
        /// Delegate cache for sendOfflineForm: form and callback, void return.
        /// </summary>
        private static Delegate cb_sendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_;
#pragma warning disable 0169
        private static Delegate GetSendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_Handler()
        {
            if (cb_sendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_ == null)
                cb_sendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_V) n_SendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_);
            return cb_sendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_;
        }

        /// <summary>
        /// Wraps the form and callback as borrowed peers and forwards them.
        /// </summary>
        static void n_SendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Syravo.Chat.IChatProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Syravo.Chat.OfflineForm p0 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.OfflineForm>(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback>(native_p1, JniHandleOwnership.DoNotTransfer);
            __this.SendOfflineForm(p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method-ID cache for SendOfflineForm.
        /// </summary>
        IntPtr id_sendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_;
        /// <summary>
        /// Delegate cache for the string overload of setDepartment; kept apart from the long
        /// overload because the JNI signatures differ.
        /// </summary>
        private static Delegate cb_setDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
#pragma warning disable 0169
        private static Delegate GetSetDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler()
        {
            if (cb_setDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == null)
                cb_setDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_V) n_SetDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_);
            return cb_setDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
        }

        /// <summary>
        /// Reads the department string, so the string overload of SetDepartment is the one called.
        /// </summary>
        static void n_SetDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Syravo.Chat.IChatProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback>(native_p1, JniHandleOwnership.DoNotTransfer);
            __this.SetDepartment(p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method-ID cache for the string overload of SetDepartment.
        /// </summary>
        IntPtr id_setDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
        /// <summary>
        /// Delegate cache for the long overload; "PPJL_V" places the Java long before the callback
        /// object.
        /// </summary>
        private static Delegate cb_setDepartment_JLcom_syravo_service_SyravoCallback_;
#pragma warning disable 0169
        private static Delegate GetSetDepartment_JLcom_syravo_service_SyravoCallback_Handler()
        {
            if (cb_setDepartment_JLcom_syravo_service_SyravoCallback_ == null)
                cb_setDepartment_JLcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPJL_V) n_SetDepartment_JLcom_syravo_service_SyravoCallback_);
            return cb_setDepartment_JLcom_syravo_service_SyravoCallback_;
        }

        /// <summary>
        /// The long arrives as a plain value with no handle to convert, so it is passed straight
        /// through and only the callback is wrapped.
        /// </summary>
        static void n_SetDepartment_JLcom_syravo_service_SyravoCallback_(IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
        {
            global::Syravo.Chat.IChatProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback>(native_p1, JniHandleOwnership.DoNotTransfer);
            __this.SetDepartment(p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method-ID cache for the long overload of SetDepartment.
        /// </summary>
        IntPtr id_setDepartment_JLcom_syravo_service_SyravoCallback_;
        /// <summary>
        /// Delegate cache for setTyping; "PPZ_V" means one boolean argument and a void return.
        /// </summary>
        private static Delegate cb_setTyping_Z;
#pragma warning disable 0169
        private static Delegate GetSetTyping_ZHandler()
        {
            if (cb_setTyping_Z == null)
                cb_setTyping_Z = JNINativeWrapper.CreateDelegate((_JniMarshal_PPZ_V) n_SetTyping_Z);
            return cb_setTyping_Z;
        }

        /// <summary>
        /// The boolean arrives as a plain value and is forwarded unchanged to the managed
        /// SetTyping.
        /// </summary>
        static void n_SetTyping_Z(IntPtr jnienv, IntPtr native__this, bool p0)
        {
            global::Syravo.Chat.IChatProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetTyping(p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method-ID cache for SetTyping, zero until the first call.
        /// </summary>
        IntPtr id_setTyping_Z;
    }
}
