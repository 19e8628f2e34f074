/*
 * Exposes two Java classes, StringUtils and CancellableCompositeSyravoCallback, to C# by
 * forwarding every call across JNI. StringUtils has only static members: each turns its arguments
 * into JNI values, fills a one-slot argument buffer on the stack, invokes the Java method by name
 * and signature, converts the result, and releases any local reference it created in a finally
 * block. CancellableCompositeSyravoCallback wraps a Java instance in both directions. Its public
 * virtual methods call into Java. Its static n_ methods, with their lazily cached delegates, let
 * Java reach overrides written in managed subclasses. Each class resolves all fields, methods and
 * its constructor through its own static _members object, which pairs the Java class name with the
 * managed type.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Syravo.Util
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.syravo.util']/class[@name='StringUtils']"
	[global::Android.Runtime.Register ("com/syravo/util/StringUtils", DoNotGenerateAcw=true)]
	public class StringUtils : global::Java.Lang.Object {
		/// <summary>
		/// Hides the base class_ref so code in this assembly gets the JNI class handle of
		/// StringUtils and not the handle of java.lang.Object.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// The handle comes from _members, so it stays valid for as long as the peer-member
				// table holds the class reference.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning this class's _members lets the shared Java.Lang.Object machinery look up
		/// members against StringUtils and not against a parent binding.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// The same static instance is returned on every call; no per-object state is kept.
			get { return _members; }
		}

		/// <summary>
		/// The runtime uses this constructor when it wraps a Java object that already exists;
		/// transfer says whether the new peer takes over the given reference or leaves it with the
		/// caller.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0060:Remove unused parameter", Justification = "This preserves an apparent overloaded constructor (jnienv, handle, transfer) across generator versions.")]
		protected StringUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the runtime the exact Java class and managed type
		/// of this binding, which it compares with an instance's real type when choosing how to
		/// dispatch.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Same handle as class_ref, exposed through the override that the base class reads.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// For a managed subclass this still returns StringUtils, which is what marks the point
			// where the class is treated as a subclass.
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.syravo.util']/class[@name='StringUtils']/field[@name='EMPTY_STRING']"
		[Register ("EMPTY_STRING")]
		public const string EmptyString = (string) "";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.syravo.util']/class[@name='StringUtils']/field[@name='LINE_SEPARATOR']"
		[Register ("LINE_SEPARATOR")]
		public static string LineSeparator {
			// Reads the Java static field on every access; nothing is cached, so a change made on
			// the Java side shows up on the next read.
			get {
				// The key joins the field name and its JNI type descriptor, and the lookup uses
				// both.
				var __v = _members.StaticFields.GetObjectValue ("LINE_SEPARATOR.Ljava/lang/String;");
				// TransferLocalRef makes GetString copy the characters into a managed string and
				// then delete the local reference that the field read returned.
				return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.util']/class[@name='StringUtils']/method[@name='capitalize' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("capitalize", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string Capitalize (string input)
		{
			// NewString makes a Java copy of the managed string as a JNI local reference, which
			// this method owns and must release itself.
			IntPtr native_input = JNIEnv.NewString (input);
			try {
				// One slot for each Java parameter, allocated on the stack, so nothing extra is
				// allocated on the heap and the buffer is gone once the method returns.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				// The key "capitalize.(Ljava/lang/String;)Ljava/lang/String;" picks the
				// single-String overload; a wrong signature here would fail the method lookup at
				// run time and not at compile time.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("capitalize.(Ljava/lang/String;)Ljava/lang/String;", __args);
				// The Java result comes back as a local reference, and GetString frees it after
				// copying it into a managed string.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs on both success and exception; local references are limited per JNI frame,
				// so leaking one on each call would build up on a long-lived thread.
				JNIEnv.DeleteLocalRef (native_input);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.util']/class[@name='StringUtils']/method[@name='ensureEmpty' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("ensureEmpty", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string EnsureEmpty (string input)
		{
			// Same marshaling pattern as Capitalize: create a local Java string, call, convert,
			// release.
			IntPtr native_input = JNIEnv.NewString (input);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				// What the Java side returns for any particular input is decided by the Java
				// method, not here.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("ensureEmpty.(Ljava/lang/String;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_input);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.util']/class[@name='StringUtils']/method[@name='escapeEcmaScript' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("escapeEcmaScript", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string EscapeEcmaScript (string input)
		{
			// The input string is copied into Java once; escaping happens entirely in the Java
			// method.
			IntPtr native_input = JNIEnv.NewString (input);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				// The result is a new Java string, so its local reference has to be freed, which
				// the next line does through TransferLocalRef.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("escapeEcmaScript.(Ljava/lang/String;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_input);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.util']/class[@name='StringUtils']/method[@name='fromCsv' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("fromCsv", "(Ljava/lang/String;)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<string> FromCsv (string csvString)
		{
			// The CSV text is passed as a single Java string, and splitting happens on the Java
			// side.
			IntPtr native_csvString = JNIEnv.NewString (csvString);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_csvString);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("fromCsv.(Ljava/lang/String;)Ljava/util/List;", __args);
				// FromJniHandle wraps the returned java.util.List as an IList<string> and, because
				// of TransferLocalRef, takes ownership of its local reference, so this method does
				// not delete it.
				return JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the argument's reference is deleted here; the result's reference now
				// belongs to the returned list wrapper.
				JNIEnv.DeleteLocalRef (native_csvString);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.util']/class[@name='StringUtils']/method[@name='hasLength' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("hasLength", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool HasLength (string s)
		{
			// Boolean results need no conversion or release step, so only the argument's local
			// reference has to be cleaned up.
			IntPtr native_s = JNIEnv.NewString (s);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_s);
				// InvokeBooleanMethod returns the Java boolean directly as a C# bool.
				return _members.StaticMethods.InvokeBooleanMethod ("hasLength.(Ljava/lang/String;)Z", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_s);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.util']/class[@name='StringUtils']/method[@name='hasLengthMany' and count(parameter)=1 and parameter[1][@type='java.lang.String...']]"
		[Register ("hasLengthMany", "([Ljava/lang/String;)Z", "")]
		public static unsafe bool HasLengthMany (params string[] strings)
		{
			// NewArray builds a new Java String[] with the elements copied in. For example,
			// HasLengthMany("a", "b") sends a two-element array, while a call with no arguments
			// sends an empty array and not null.
			IntPtr native_strings = JNIEnv.NewArray (strings);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_strings);
				// The "[Ljava/lang/String;" descriptor matches the Java varargs parameter, which
				// at the JNI level is a plain String array.
				return _members.StaticMethods.InvokeBooleanMethod ("hasLengthMany.([Ljava/lang/String;)Z", __args);
			} finally {
				// The copy-back and the release both depend on the caller having passed an array;
				// an explicit null skips them.
				if (strings != null) {
					// Copies the Java array back into the caller's managed array, so element
					// changes made by the Java method are visible to the caller afterwards.
					JNIEnv.CopyArray (native_strings, strings);
					JNIEnv.DeleteLocalRef (native_strings);
				}
				// Keeps the managed array reachable until the native call and the copy-back have
				// finished.
				GC.KeepAlive (strings);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.util']/class[@name='StringUtils']/method[@name='isEmpty' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isEmpty", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsEmpty (string s)
		{
			// Same single-string marshaling as HasLength; the two differ only in the Java method
			// they call.
			IntPtr native_s = JNIEnv.NewString (s);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_s);
				// The result is whatever the Java isEmpty returns; no null or length check is done
				// on the managed side.
				return _members.StaticMethods.InvokeBooleanMethod ("isEmpty.(Ljava/lang/String;)Z", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_s);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.util']/class[@name='StringUtils']/method[@name='isNumeric' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isNumeric", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsNumeric (string input)
		{
			// The numeric test runs in Java, so its rules for signs, decimals or digits are not
			// defined in this wrapper.
			IntPtr native_input = JNIEnv.NewString (input);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				return _members.StaticMethods.InvokeBooleanMethod ("isNumeric.(Ljava/lang/String;)Z", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_input);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.util']/class[@name='StringUtils']/method[@name='startsWithIdeographic' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("startsWithIdeographic", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool StartsWithIdeographic (string input)
		{
			// The input is sent to Java as is and its first character is examined there.
			IntPtr native_input = JNIEnv.NewString (input);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				// The bool comes straight from the Java method.
				return _members.StaticMethods.InvokeBooleanMethod ("startsWithIdeographic.(Ljava/lang/String;)Z", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_input);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.util']/class[@name='StringUtils']/method[@name='toCsvString' and count(parameter)=1 and parameter[1][@type='java.lang.String...']]"
		[Register ("toCsvString", "([Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string ToCsvString (params string[] values)
		{
			// One of three ToCsvString overloads; C# picks it for string arguments, and the Java
			// overload is chosen by the signature string below.
			IntPtr native_values = JNIEnv.NewArray (values);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_values);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("toCsvString.([Ljava/lang/String;)Ljava/lang/String;", __args);
				// The joined text is copied into a managed string, and the Java result reference
				// is released.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (values != null) {
					// As in HasLengthMany, any element changes made by Java are copied back into
					// the caller's array before the Java array is released.
					JNIEnv.CopyArray (native_values, values);
					JNIEnv.DeleteLocalRef (native_values);
				}
				// Holds the managed array alive until the copy-back is done.
				GC.KeepAlive (values);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.util']/class[@name='StringUtils']/method[@name='toCsvString' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;']]"
		[Register ("toCsvString", "(Ljava/util/List;)Ljava/lang/String;", "")]
		public static unsafe string ToCsvString (global::System.Collections.Generic.IList<string> values)
		{
			// ToLocalJniHandle hands Java a local reference to a java.util.List for the managed
			// list, and this method must delete that reference.
			IntPtr native_values = JavaList<string>.ToLocalJniHandle (values);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_values);
				// This overload has the same Java name as the array overloads and is told apart
				// only by the "(Ljava/util/List;)" signature.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("toCsvString.(Ljava/util/List;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// There is no copy-back step here, unlike the array overloads; the reference is
				// deleted unconditionally.
				JNIEnv.DeleteLocalRef (native_values);
				// Keeps the managed list alive until Java has finished with the handle made from
				// it.
				GC.KeepAlive (values);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.util']/class[@name='StringUtils']/method[@name='toCsvString' and count(parameter)=1 and parameter[1][@type='long[]']]"
		[Register ("toCsvString", "([J)Ljava/lang/String;", "")]
		public static unsafe string ToCsvString (params long[] values)
		{
			// NewArray for long[] builds a Java primitive long array, which matches the "[J"
			// descriptor below.
			IntPtr native_values = JNIEnv.NewArray (values);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_values);
				// Picks the Java long[] overload. For example, ToCsvString(1L, 2L) sends a
				// two-element long array.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("toCsvString.([J)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (values != null) {
					// Values are copied back from the Java long array into the caller's array
					// before it is freed.
					JNIEnv.CopyArray (native_values, values);
					JNIEnv.DeleteLocalRef (native_values);
				}
				GC.KeepAlive (values);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.util']/class[@name='StringUtils']/method[@name='toCsvStringNumber' and count(parameter)=1 and parameter[1][@type='java.lang.Number[]']]"
		[Register ("toCsvStringNumber", "([Ljava/lang/Number;)Ljava/lang/String;", "")]
		public static unsafe string ToCsvStringNumber (params global::Java.Lang.Number[] values)
		{
			// Number[] elements are already Java peers, and NewArray<Number> fills a Java Number[]
			// with their references.
			IntPtr native_values = JNIEnv.NewArray<global::Java.Lang.Number> (values);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_values);
				// The distinct Java name toCsvStringNumber keeps this from clashing with the
				// long[] and String[] overloads on the Java side.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("toCsvStringNumber.([Ljava/lang/Number;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (values != null) {
					// CopyArray<Number> brings the Java elements back as Number peers in the
					// caller's array.
					JNIEnv.CopyArray<global::Java.Lang.Number> (native_values, values);
					JNIEnv.DeleteLocalRef (native_values);
				}
				// Keeps both the array and, through it, the Number peers reachable until the call
				// and the copy-back are done.
				GC.KeepAlive (values);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.util']/class[@name='StringUtils']/method[@name='toCsvStringNumber' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.lang.Number&gt;']]"
		[Register ("toCsvStringNumber", "(Ljava/util/List;)Ljava/lang/String;", "")]
		public static unsafe string ToCsvStringNumber (global::System.Collections.Generic.IList<global::Java.Lang.Number> values)
		{
			// Converts the managed list of Number peers into a Java list local reference for the
			// list overload.
			IntPtr native_values = JavaList<global::Java.Lang.Number>.ToLocalJniHandle (values);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_values);
				// Told apart from the Number[] overload only by the "(Ljava/util/List;)"
				// signature.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("toCsvStringNumber.(Ljava/util/List;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// No copy-back is done for the list form; the temporary Java reference is simply
				// released.
				JNIEnv.DeleteLocalRef (native_values);
				GC.KeepAlive (values);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.util']/class[@name='StringUtils']/method[@name='toDateInIsoFormat' and count(parameter)=1 and parameter[1][@type='java.util.Date']]"
		[Register ("toDateInIsoFormat", "(Ljava/util/Date;)Ljava/lang/String;", "")]
		public static unsafe string ToDateInIsoFormat (global::Java.Util.Date dateToFormat)
		{
			// No local reference is created here, because a Date is already a Java peer and its
			// existing handle can be passed straight through.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null date becomes IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue ((object) dateToFormat == null ? IntPtr.Zero : ((global::Java.Lang.Object) dateToFormat).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("toDateInIsoFormat.(Ljava/util/Date;)Ljava/lang/String;", __args);
				// The formatted string is made entirely in Java; this line only copies it and
				// frees the returned reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Stops the Date peer from being collected, and its handle released, while Java is
				// still reading it.
				GC.KeepAlive (dateToFormat);
			}
		}

		/// <summary>
		/// The single source of all JNI lookups in StringUtils; every method, field and the class
		/// handle resolve through this pairing of "com/syravo/util/StringUtils" with the managed
		/// type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/syravo/util/StringUtils", typeof (StringUtils));
	}
}
namespace Com.Syravo.Service
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.syravo.service']/class[@name='CancellableCompositeSyravoCallback']"
	[global::Android.Runtime.Register ("com/syravo/service/CancellableCompositeSyravoCallback", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public class CancellableCompositeSyravoCallback : global::Com.Syravo.Service.SyravoCallback {

		// Returns this class's own JNI class handle and hides the handle of the SyravoCallback
		// base.
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		// Without this override, member lookups would resolve against the base callback binding
		// and not against this class.
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		// Used when Java hands over an existing instance, for example when n_ callbacks recover
		// __this from a raw handle.
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0060:Remove unused parameter", Justification = "This preserves an apparent overloaded constructor (jnienv, handle, transfer) across generator versions.")]
		protected CancellableCompositeSyravoCallback (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Reports this binding's Java class so the runtime can tell a direct instance from a
		// managed subclass.
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		// For a subclass, GetType() differs from this value, which sends the call down the
		// subclass path.
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Always CancellableCompositeSyravoCallback, whatever the runtime type of the
			// instance.
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.syravo.service']/class[@name='CancellableCompositeSyravoCallback']/constructor[@name='CancellableCompositeSyravoCallback' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe CancellableCompositeSyravoCallback () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when the Java object was created first and only its managed
			// peer is being built; going on would create a second, orphaned Java instance.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Passing GetType() lets a managed subclass instantiate its own Java wrapper class and
			// not this base Java class.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			// The handle has to be attached before the Java constructor finishes, so that any
			// callbacks Java makes during construction map to this peer.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the no-argument Java constructor on the object now bound to this peer.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Caches the native-callable delegate for add; it stays null until the runtime first asks
		// for the handler.
		static Delegate cb_add_Lcom_syravo_service_SafeSyravoCallback_;
#pragma warning disable 0169
		// The Register attribute on Add names this method, and the runtime calls it when a managed
		// subclass needs Java's add routed into C#.
		static Delegate GetAdd_Lcom_syravo_service_SafeSyravoCallback_Handler ()
		{
			// The delegate is created once and reused for every later registration.
			if (cb_add_Lcom_syravo_service_SafeSyravoCallback_ == null)
				cb_add_Lcom_syravo_service_SafeSyravoCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Add_Lcom_syravo_service_SafeSyravoCallback_);
			return cb_add_Lcom_syravo_service_SafeSyravoCallback_;
		}

		// Java calls this entry point when add runs on an instance whose managed type overrides
		// Add.
		static void n_Add_Lcom_syravo_service_SafeSyravoCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
		{
			// DoNotTransfer: the handles belong to the JNI caller, so the peers found here must
			// not release them.
			global::Com.Syravo.Service.CancellableCompositeSyravoCallback __this = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.CancellableCompositeSyravoCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Syravo.Service.SafeSyravoCallback callback = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SafeSyravoCallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			// A virtual call, so a managed override of Add runs and not only the base forwarding
			// code.
			__this.Add (callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.service']/class[@name='CancellableCompositeSyravoCallback']/method[@name='add' and count(parameter)=1 and parameter[1][@type='com.syravo.service.SafeSyravoCallback']]"
		[Register ("add", "(Lcom/syravo/service/SafeSyravoCallback;)V", "GetAdd_Lcom_syravo_service_SafeSyravoCallback_Handler")]
		public virtual unsafe void Add (global::Com.Syravo.Service.SafeSyravoCallback callback)
		{
			// The callback is already a Java peer, so its own handle is passed without creating a
			// new local reference.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null callback becomes IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue ((object) callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// JniPeerMembers calls the method virtually on a direct instance and non-virtually
				// on a managed subclass, so calling base.Add from an override does not loop back
				// into that override.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("add.(Lcom/syravo/service/SafeSyravoCallback;)V", this, __args);
			} finally {
				// Keeps the callback peer reachable until Java has returned from add.
				GC.KeepAlive (callback);
			}
		}

		// Lazily created delegate for Java's cancel, following the same caching rule as the add
		// handler.
		static Delegate cb_cancel;
#pragma warning disable 0169
		static Delegate GetCancelHandler ()
		{
			if (cb_cancel == null)
				cb_cancel = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Cancel);
			return cb_cancel;
		}

		// Entry point from Java for cancel; it recovers the managed peer and forwards to the
		// virtual Cancel.
		static void n_Cancel (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Syravo.Service.CancellableCompositeSyravoCallback __this = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.CancellableCompositeSyravoCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Cancel ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.service']/class[@name='CancellableCompositeSyravoCallback']/method[@name='cancel' and count(parameter)=0]"
		[Register ("cancel", "()V", "GetCancelHandler")]
		public virtual unsafe void Cancel ()
		{
			// With no arguments there is no argument buffer, and null is passed for the argument
			// pointer.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("cancel.()V", this, null);
		}

		// Cached native delegate that routes Java's onError into managed overrides.
		static Delegate cb_onError_Lcom_syravo_service_ErrorResponse_;
#pragma warning disable 0169
		static Delegate GetOnError_Lcom_syravo_service_ErrorResponse_Handler ()
		{
			if (cb_onError_Lcom_syravo_service_ErrorResponse_ == null)
				cb_onError_Lcom_syravo_service_ErrorResponse_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnError_Lcom_syravo_service_ErrorResponse_);
			return cb_onError_Lcom_syravo_service_ErrorResponse_;
		}

		// Java callback entry for onError; the error object is looked up as an IErrorResponse
		// peer.
		static void n_OnError_Lcom_syravo_service_ErrorResponse_ (IntPtr jnienv, IntPtr native__this, IntPtr native_errorResponse)
		{
			global::Com.Syravo.Service.CancellableCompositeSyravoCallback __this = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.CancellableCompositeSyravoCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Unlike the add and remove callbacks, this result is left nullable, so a null error
			// from Java reaches OnError as null.
			global::Com.Syravo.Service.IErrorResponse? errorResponse = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.IErrorResponse> (native_errorResponse, JniHandleOwnership.DoNotTransfer);
			__this.OnError (errorResponse);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.service']/class[@name='CancellableCompositeSyravoCallback']/method[@name='onError' and count(parameter)=1 and parameter[1][@type='com.syravo.service.ErrorResponse']]"
		[Register ("onError", "(Lcom/syravo/service/ErrorResponse;)V", "GetOnError_Lcom_syravo_service_ErrorResponse_Handler")]
		public override unsafe void OnError (global::Com.Syravo.Service.IErrorResponse? errorResponse)
		{
			// Overrides the SyravoCallback member and forwards to this class's Java onError.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The error response is a Java peer, so its existing handle is passed directly,
				// with null sent as IntPtr.Zero.
				__args [0] = new JniArgumentValue ((object) errorResponse == null ? IntPtr.Zero : ((global::Java.Lang.Object) errorResponse).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onError.(Lcom/syravo/service/ErrorResponse;)V", this, __args);
			} finally {
				// Keeps the error object alive until the Java call returns.
				GC.KeepAlive (errorResponse);
			}
		}

		// Cached native delegate for onSuccess, which Java declares with the type parameter T.
		static Delegate cb_onSuccess_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetOnSuccess_Ljava_lang_Object_Handler ()
		{
			if (cb_onSuccess_Ljava_lang_Object_ == null)
				cb_onSuccess_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnSuccess_Ljava_lang_Object_);
			return cb_onSuccess_Ljava_lang_Object_;
		}

		// Because T is erased, Java passes a plain Object, and the value comes back as
		// Java.Lang.Object whatever its actual type.
		static void n_OnSuccess_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_t)
		{
			global::Com.Syravo.Service.CancellableCompositeSyravoCallback __this = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.CancellableCompositeSyravoCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The result may be null, and it is passed to OnSuccess as it is.
			var t = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_t, JniHandleOwnership.DoNotTransfer);
			__this.OnSuccess (t);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.service']/class[@name='CancellableCompositeSyravoCallback']/method[@name='onSuccess' and count(parameter)=1 and parameter[1][@type='T']]"
		[Register ("onSuccess", "(Ljava/lang/Object;)V", "GetOnSuccess_Ljava_lang_Object_Handler")]
		public override unsafe void OnSuccess (global::Java.Lang.Object? t)
		{
			// ToLocalJniHandle creates a new local reference for t (this differs from Add and
			// OnError, which reuse the existing handle), so the finally block has to delete it.
			var native_t = JNIEnv.ToLocalJniHandle (t);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_t);
				// The "(Ljava/lang/Object;)V" signature is the erased form of the Java
				// onSuccess(T).
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onSuccess.(Ljava/lang/Object;)V", this, __args);
			} finally {
				// Releases the local reference created for the argument, whether or not the call
				// threw.
				JNIEnv.DeleteLocalRef (native_t);
				GC.KeepAlive (t);
			}
		}

		// Cached native delegate for remove, created on first request.
		static Delegate cb_remove_Lcom_syravo_service_SafeSyravoCallback_;
#pragma warning disable 0169
		static Delegate GetRemove_Lcom_syravo_service_SafeSyravoCallback_Handler ()
		{
			if (cb_remove_Lcom_syravo_service_SafeSyravoCallback_ == null)
				cb_remove_Lcom_syravo_service_SafeSyravoCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Remove_Lcom_syravo_service_SafeSyravoCallback_);
			return cb_remove_Lcom_syravo_service_SafeSyravoCallback_;
		}

		// Java entry point for remove; it resolves both peers from the raw handles and forwards to
		// the virtual Remove.
		static void n_Remove_Lcom_syravo_service_SafeSyravoCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
		{
			global::Com.Syravo.Service.CancellableCompositeSyravoCallback __this = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.CancellableCompositeSyravoCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Syravo.Service.SafeSyravoCallback callback = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SafeSyravoCallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			// A virtual call, so a managed subclass's Remove override receives the callback.
			__this.Remove (callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.service']/class[@name='CancellableCompositeSyravoCallback']/method[@name='remove' and count(parameter)=1 and parameter[1][@type='com.syravo.service.SafeSyravoCallback']]"
		[Register ("remove", "(Lcom/syravo/service/SafeSyravoCallback;)V", "GetRemove_Lcom_syravo_service_SafeSyravoCallback_Handler")]
		public virtual unsafe void Remove (global::Com.Syravo.Service.SafeSyravoCallback callback)
		{
			// Mirrors Add: the callback's existing handle is passed, with no local reference to
			// free.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((object) callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// Which entry is removed, and what happens when the callback was never added, is
				// decided by the Java remove method.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("remove.(Lcom/syravo/service/SafeSyravoCallback;)V", this, __args);
			} finally {
				// Keeps the callback peer alive until Java returns.
				GC.KeepAlive (callback);
			}
		}

		// Pairs "com/syravo/service/CancellableCompositeSyravoCallback" with the managed type. The
		// constructor, every virtual call and the class handle resolve through this object.
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/syravo/service/CancellableCompositeSyravoCallback", typeof (CancellableCompositeSyravoCallback));
	}
}
