// Stand-in for Mono.Android's JNI object table: without a Java VM, every Java reference is a number
// handed out here, mapped to the managed peer or value it stands for.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
    internal static class JniHandles
    {
        private static readonly object _lock = new object();
        private static readonly Dictionary<IntPtr, object> _values = new Dictionary<IntPtr, object>();
        private static readonly Dictionary<IntPtr, WeakReference> _peers = new Dictionary<IntPtr, WeakReference>();
        private static long _next = 0x1000;

        /// <summary>
        /// Handles are plain counters from 0x1004 upward in steps of 4, not references into a Java
        /// VM, so none is ever zero and none refers to Java state.
        /// </summary>
        public static IntPtr NewHandle()
        {
            lock (_lock)
            {
                _next += 4;
                return new IntPtr(_next);
            }
        }

        public static IntPtr NewValue(object value)
        {
            if (value == null)
            {
                return IntPtr.Zero;
            }

            var handle = NewHandle();
            lock (_lock)
            {
                _values[handle] = value;
            }

            return handle;
        }

        public static object GetValue(IntPtr handle)
        {
            lock (_lock)
            {
                if (_values.TryGetValue(handle, out var value))
                {
                    return value;
                }

                if (_peers.TryGetValue(handle, out var peer))
                {
                    return peer.Target;
                }
            }

            return null;
        }

        /// <summary>
        /// Drops only the value entry, and a peer under the same handle stays, so the handle still
        /// resolves after DeleteLocalRef, unlike a deleted JNI reference.
        /// </summary>
        public static void Delete(IntPtr handle)
        {
            lock (_lock)
            {
                _values.Remove(handle);
            }
        }

        public static void SetPeer(IntPtr handle, object peer)
        {
            if (handle == IntPtr.Zero)
            {
                return;
            }

            lock (_lock)
            {
                _peers[handle] = new WeakReference(peer);
            }
        }

        public static object GetPeer(IntPtr handle)
        {
            lock (_lock)
            {
                return _peers.TryGetValue(handle, out var peer) ? peer.Target : null;
            }
        }

        public static void RemovePeer(IntPtr handle)
        {
            lock (_lock)
            {
                _peers.Remove(handle);
                _values.Remove(handle);
            }
        }

        /// <summary>
        /// Returns the peer of a handle, creating one of the requested type (or the interface's
        /// or abstract class's generated Invoker) through its (IntPtr, JniHandleOwnership) constructor.
        /// </summary>
        public static object GetOrCreatePeer(IntPtr handle, JniHandleOwnership transfer, Type type)
        {
            if (handle == IntPtr.Zero)
            {
                return null;
            }

            var existing = GetValue(handle);
            if (existing != null && (type == null || type.IsInstanceOfType(existing)))
            {
                return existing;
            }

            if (type == typeof(string))
            {
                return existing?.ToString();
            }

            var concrete = ResolvePeerType(type ?? typeof(Java.Lang.Object));
            var peer = Activator.CreateInstance(concrete,
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
                null, new object[] { handle, transfer }, null);
            SetPeer(handle, peer);
            return peer;
        }

        public static Type ResolvePeerType(Type type)
        {
            if (type.IsInterface || type.IsAbstract)
            {
                var name = type.FullName;
                if (type.IsGenericType)
                {
                    name = name.Substring(0, name.IndexOf('`'));
                }

                var invoker = type.Assembly.GetType(name + "Invoker");
                if (invoker == null && type.IsInterface)
                {
                    invoker = typeof(Java.Lang.Object);
                }

                if (invoker == null)
                {
                    throw new InvalidOperationException("No invoker type for " + type.FullName);
                }

                return invoker;
            }

            return type;
        }
    }
}
