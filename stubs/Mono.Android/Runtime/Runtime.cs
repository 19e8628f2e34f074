// Stand-in for Mono.Android's Android.Runtime layer: attributes, handle ownership, peer members and
// the JNIEnv calls of generated binding code, run over the stand-in handle table (no Java VM).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Java.Interop;

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        DoNotRegister = 16,
        TransferGlobalRef = 2,
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Constructor | AttributeTargets.Struct | AttributeTargets.Enum, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector)
        {
            Name = name;
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }

        public string Signature { get; set; }

        public string Connector { get; set; }

        public bool DoNotGenerateAcw { get; set; }

        public int ApiSince { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }

        /// <summary>
        /// isInterface is ignored.
        /// </summary>
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType, bool isInterface) : base(jniPeerTypeName, managedPeerType)
        {
        }
    }

    [StructLayout(LayoutKind.Explicit)]
    public struct JValue
    {
        [FieldOffset(0)]
        private readonly long _value;

        public JValue(IntPtr value)
        {
            _value = value.ToInt64();
        }

        public JValue(bool value)
        {
            _value = value ? 1 : 0;
        }

        public JValue(int value)
        {
            _value = value;
        }

        public JValue(long value)
        {
            _value = value;
        }

        public JValue(double value)
        {
            _value = BitConverter.DoubleToInt64Bits(value);
        }

        public JValue(IJavaObject value)
        {
            _value = value == null ? 0 : value.Handle.ToInt64();
        }
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// Returns the delegate unchanged, without the exception-marshalling wrapper the real
        /// method adds.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public static class ResourceIdManager
    {
        /// <summary>
        /// Does nothing, where the real method refreshes resource ID values.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }

    public static class JNIEnv
    {
        public static IntPtr Handle => IntPtr.Zero;

        public static IntPtr NewString(string text) => JniHandles.NewValue(text);

        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            var text = JniHandles.GetValue(value)?.ToString();
            if (transfer == JniHandleOwnership.TransferLocalRef)
            {
                JniHandles.Delete(value);
            }

            return text;
        }

        public static void DeleteLocalRef(IntPtr handle) => JniHandles.Delete(handle);

        public static void DeleteGlobalRef(IntPtr handle) => JniHandles.Delete(handle);

        /// <summary>
        /// Gives a new handle to the same value; a handle with no value, whether peer-only or
        /// unknown, comes back unchanged.
        /// </summary>
        public static IntPtr NewGlobalRef(IntPtr handle)
        {
            var value = JniHandles.GetValue(handle);
            return value == null ? handle : JniHandles.NewValue(value);
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

        /// <summary>
        /// Names the managed type with dots rather than the Java class, and gives java/lang/Object
        /// for a handle with no registered value or peer.
        /// </summary>
        public static IntPtr GetObjectClass(IntPtr handle)
        {
            var peer = JniHandles.GetValue(handle);
            return JniHandles.NewValue(peer?.GetType().FullName ?? "java/lang/Object");
        }

        public static string GetClassNameFromInstance(IntPtr handle)
        {
            var peer = JniHandles.GetValue(handle);
            return peer?.GetType().FullName ?? "java/lang/Object";
        }

        /// <summary>
        /// True for any non-zero handle whatever the class, so checks made this way never fail.
        /// </summary>
        public static bool IsInstanceOf(IntPtr handle, IntPtr klass) => handle != IntPtr.Zero;

        /// <summary>
        /// Class, method and field lookups never fail: each just wraps the name, or name.signature,
        /// in a new handle.
        /// </summary>
        public static IntPtr FindClass(string className) => JniHandles.NewValue(className);

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => JniHandles.NewValue(name + "." + signature);

        public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature) => JniHandles.NewValue(name + "." + signature);

        public static IntPtr GetFieldID(IntPtr kls, string name, string signature) => JniHandles.NewValue(name + "." + signature);

        public static IntPtr GetStaticFieldID(IntPtr kls, string name, string signature) => JniHandles.NewValue(name + "." + signature);

        /// <summary>
        /// Returns the field ID handle itself, which holds the name.signature string, not a field
        /// value.
        /// </summary>
        public static IntPtr GetStaticObjectField(IntPtr kls, IntPtr fieldID) => fieldID;

        /// <summary>
        /// The Call*Method calls below invoke nothing: void calls do nothing and the others give
        /// false, 0 or a new handle with no value or peer behind it.
        /// </summary>
        public static unsafe void CallVoidMethod(IntPtr jobject, IntPtr jmethod)
        {
        }

        public static unsafe void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
        }

        public static unsafe IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod) => JniHandles.NewHandle();

        public static unsafe IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => JniHandles.NewHandle();

        public static unsafe bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod) => false;

        public static unsafe bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => false;

        public static unsafe int CallIntMethod(IntPtr jobject, IntPtr jmethod) => 0;

        public static unsafe int CallIntMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => 0;

        public static unsafe long CallLongMethod(IntPtr jobject, IntPtr jmethod) => 0;

        public static unsafe long CallLongMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => 0;

        public static IntPtr NewArray<T>(T[] array) => JniHandles.NewValue(array);

        public static IntPtr NewArray(Array array, Type elementType) => JniHandles.NewValue(array);

        /// <summary>
        /// A zero or unknown handle gives an empty array of element_type here, or null only when no
        /// type is given, where the real call gives null for a zero handle.
        /// </summary>
        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
        {
            var value = JniHandles.GetValue(array_ptr) as Array;
            if (transfer == JniHandleOwnership.TransferLocalRef)
            {
                JniHandles.Delete(array_ptr);
            }

            if (value != null)
            {
                return value;
            }

            return element_type == null ? null : Array.CreateInstance(element_type, 0);
        }

        public static T[] GetArray<T>(IntPtr array_ptr)
        {
            return JniHandles.GetValue(array_ptr) as T[] ?? new T[0];
        }

        public static void CopyArray<T>(IntPtr src, T[] dest)
        {
            if (JniHandles.GetValue(src) is T[] source && dest != null)
            {
                Array.Copy(source, dest, Math.Min(source.Length, dest.Length));
            }
        }

        public static void CopyArray<T>(T[] src, IntPtr dest)
        {
            if (JniHandles.GetValue(dest) is T[] target && src != null)
            {
                Array.Copy(src, target, Math.Min(src.Length, target.Length));
            }
        }

        public static void CopyArray(IntPtr src, Array dest, Type elementType)
        {
            if (JniHandles.GetValue(src) is Array source && dest != null)
            {
                Array.Copy(source, dest, Math.Min(source.Length, dest.Length));
            }
        }

        public static void CopyArray(Array src, Type elementType, IntPtr dest)
        {
            if (JniHandles.GetValue(dest) is Array target && src != null)
            {
                Array.Copy(src, target, Math.Min(src.Length, target.Length));
            }
        }
    }

    /// <summary>
    /// A Java list seen from managed code; the stand-in keeps the items in a managed list.
    /// </summary>
    public class JavaList : Java.Lang.Object, IList
    {
        private readonly ArrayList _items = new ArrayList();

        public JavaList()
        {
        }

        public JavaList(IEnumerable items)
        {
            if (items != null)
            {
                foreach (var item in items)
                {
                    _items.Add(item);
                }
            }
        }

        public JavaList(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public object this[int index] { get => _items[index]; set => _items[index] = value; }

        public bool IsFixedSize => false;

        public bool IsReadOnly => false;

        public int Count => _items.Count;

        public bool IsSynchronized => false;

        public object SyncRoot => _items.SyncRoot;

        public int Add(object value) => _items.Add(value);

        public void Clear() => _items.Clear();

        public bool Contains(object value) => _items.Contains(value);

        public void CopyTo(Array array, int index) => _items.CopyTo(array, index);

        public IEnumerator GetEnumerator() => _items.GetEnumerator();

        public int IndexOf(object value) => _items.IndexOf(value);

        public void Insert(int index, object value) => _items.Insert(index, value);

        public void Remove(object value) => _items.Remove(value);

        public void RemoveAt(int index) => _items.RemoveAt(index);
    }

    public class JavaList<T> : JavaList, IList<T>
    {
        public JavaList()
        {
        }

        public JavaList(IEnumerable<T> items) : base(items)
        {
        }

        public JavaList(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public new T this[int index] { get => (T)base[index]; set => base[index] = value; }

        public void Add(T item) => base.Add(item);

        public bool Contains(T item) => base.Contains(item);

        public void CopyTo(T[] array, int arrayIndex) => base.CopyTo(array, arrayIndex);

        public int IndexOf(T item) => base.IndexOf(item);

        public void Insert(int index, T item) => base.Insert(index, item);

        public bool Remove(T item)
        {
            var found = base.Contains(item);
            base.Remove(item);
            return found;
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            foreach (var item in (IEnumerable)this)
            {
                yield return (T)item;
            }
        }

        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle == IntPtr.Zero)
            {
                return null;
            }

            if (JniHandles.GetValue(handle) is IList<T> list)
            {
                return list;
            }

            // The new list starts empty: nothing is read from what the handle stands for.
            var created = new JavaList<T>(handle, transfer);
            return created;
        }

        public static IntPtr ToLocalJniHandle(IList<T> items)
        {
            if (items == null)
            {
                return IntPtr.Zero;
            }

            return items is JavaList<T> javaList ? javaList.Handle : JniHandles.NewValue(items);
        }
    }

    /// <summary>
    /// A Java set seen from managed code; the stand-in keeps the items in a managed set.
    /// </summary>
    public class JavaSet<T> : Java.Lang.Object, ICollection<T>
    {
        private readonly HashSet<T> _items = new HashSet<T>();

        public JavaSet(IEnumerable<T> items)
        {
            if (items != null)
            {
                _items.UnionWith(items);
            }
        }

        public JavaSet(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public int Count => _items.Count;

        public bool IsReadOnly => false;

        public void Add(T item) => _items.Add(item);

        public void Clear() => _items.Clear();

        public bool Contains(T item) => _items.Contains(item);

        public void CopyTo(T[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);

        public bool Remove(T item) => _items.Remove(item);

        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();

        public static ICollection<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle == IntPtr.Zero)
            {
                return null;
            }

            return JniHandles.GetValue(handle) as ICollection<T> ?? new JavaSet<T>(handle, transfer);
        }

        public static IntPtr ToLocalJniHandle(ICollection<T> items)
        {
            if (items == null)
            {
                return IntPtr.Zero;
            }

            return items is JavaSet<T> javaSet ? javaSet.Handle : JniHandles.NewValue(items);
        }
    }

    public static class Extensions
    {
        public static TResult JavaCast<TResult>(this IJavaObject instance)
            where TResult : class, IJavaObject
        {
            // A plain managed as-cast that gives null on a mismatch, where the real JavaCast does
            // a Java-side cast and throws InvalidCastException.
            return instance as TResult;
        }
    }
}
