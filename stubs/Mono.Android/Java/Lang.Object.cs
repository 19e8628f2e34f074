// Stand-in for Mono.Android's Java.Lang.Object: the managed peer of a Java object. Its handle is a
// number from the stand-in JNI table; binding peers get theirs from the generated constructors.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

        private IntPtr _handle;

        public Object()
        {
            SetHandle(JniHandles.NewHandle(), JniHandleOwnership.TransferLocalRef);
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero)
            {
                SetHandle(handle, transfer);
            }
        }

        public IntPtr Handle => _handle;

        public JniObjectReference PeerReference => new JniObjectReference(_handle);

        public virtual JniPeerMembers JniPeerMembers => _members;

        protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => _members.ManagedPeerType;

        public bool IsDisposed { get; private set; }

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            _handle = value;
            JniHandles.SetPeer(value, this);
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer)
            where T : class, IJavaObject
        {
            return (T)JniHandles.GetOrCreatePeer(handle, transfer, typeof(T));
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer)
            where T : class, IJavaObject
        {
            return GetObject<T>(handle, transfer);
        }

        public static Object GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return (Object)JniHandles.GetOrCreatePeer(handle, transfer, typeof(Object));
        }

        public T JavaCast<T>()
            where T : class
        {
            // This is a plain C# cast that gives null on mismatch. Mono.Android checks the Java
            // type and throws InvalidCastException instead.
            return this as T;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                IsDisposed = true;
                // Handle keeps its old value after disposal. In Mono.Android a disposed peer's
                // Handle becomes IntPtr.Zero.
                JniHandles.RemovePeer(_handle);
            }
        }

        public static implicit operator Object(string value) => value == null ? null : new String(value);

        public static implicit operator Object(bool value) => new Boolean(value);

        public static implicit operator Object(int value) => new Integer(value);

        public static implicit operator Object(long value) => new Long(value);

        public static implicit operator Object(double value) => new Double(value);

        public static explicit operator string(Object value) => value?.ToString();
    }

    [Register("java/lang/String", DoNotGenerateAcw = true)]
    public sealed class String : Object, ICharSequence
    {
        private readonly string _value;

        public String(string value)
        {
            _value = value;
        }

        public override string ToString() => _value;

        public override bool Equals(object obj) => obj is String other && other._value == _value;

        public override int GetHashCode() => _value?.GetHashCode() ?? 0;
    }

    public interface ICharSequence : IJavaObject
    {
    }

    [Register("java/lang/Number", DoNotGenerateAcw = true)]
    public abstract class Number : Object
    {
        protected Number()
        {
        }

        protected Number(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }

    public sealed class Boolean : Object
    {
        private readonly bool _value;

        public Boolean(bool value)
        {
            _value = value;
        }

        public bool BooleanValue() => _value;

        public override string ToString() => _value ? "true" : "false";
    }

    public sealed class Integer : Number
    {
        private readonly int _value;

        public Integer(int value)
        {
            _value = value;
        }

        public int IntValue() => _value;

        public override string ToString() => _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public sealed class Long : Number
    {
        private readonly long _value;

        public Long(long value)
        {
            _value = value;
        }

        public long LongValue() => _value;

        public override string ToString() => _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public sealed class Double : Number
    {
        private readonly double _value;

        public Double(double value)
        {
            _value = value;
        }

        public double DoubleValue() => _value;

        public override string ToString() => _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    [Register("java/lang/Enum", DoNotGenerateAcw = true)]
    public abstract class Enum : Object
    {
        protected Enum(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    public sealed class Runnable : Object, IRunnable
    {
        private readonly Action _handler;

        public Runnable(Action handler)
        {
            _handler = handler;
        }

        public void Run() => _handler?.Invoke();
    }

    public class Throwable : System.Exception, IJavaObject
    {
        private readonly IntPtr _handle = JniHandles.NewHandle();

        public Throwable()
        {
        }

        public Throwable(string message) : base(message)
        {
        }

        public IntPtr Handle => _handle;

        public string LocalizedMessage => Message;

        /// <summary>
        /// This does nothing, and the handle made for this exception is never entered in the peer
        /// table, so looking up a peer by that handle cannot find it.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class Exception : Throwable
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException()
        {
        }

        public RuntimeException(string message) : base(message)
        {
        }
    }

    public sealed class Class : Object
    {
        private Class(Type type)
        {
            Type = type;
        }

        internal Type Type { get; }

        /// <summary>
        /// This gives the .NET full type name, such as Java.Lang.String. Java's Class.getName gives
        /// the Java name, such as java.lang.String.
        /// </summary>
        public string Name => Type.FullName;

        public static Class FromType(Type type) => new Class(type);
    }
}
