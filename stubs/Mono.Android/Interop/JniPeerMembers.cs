// Stand-in for Java.Interop's peer-member layer. There is no Java VM: a call that returns an object
// hands out a new reference (GetObject<T> then makes a live peer for it), value results are the
// type's default, and void calls do nothing.
using System;
using Android.Runtime;

namespace Java.Interop
{
    public interface IJavaPeerable : IDisposable
    {
        JniObjectReference PeerReference { get; }

        JniPeerMembers JniPeerMembers { get; }
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }

        public bool IsValid => Handle != IntPtr.Zero;
    }

    public struct JniArgumentValue
    {
        public JniArgumentValue(IntPtr value)
        {
            Value = value.ToInt64();
        }

        public JniArgumentValue(bool value)
        {
            Value = value ? 1 : 0;
        }

        public JniArgumentValue(int value)
        {
            Value = value;
        }

        public JniArgumentValue(long value)
        {
            Value = value;
        }

        public JniArgumentValue(float value)
        {
            Value = BitConverter.DoubleToInt64Bits(value);
        }

        public JniArgumentValue(double value)
        {
            Value = BitConverter.DoubleToInt64Bits(value);
        }

        public JniArgumentValue(JniObjectReference value)
        {
            Value = value.Handle.ToInt64();
        }

        public long Value { get; }
    }

    public sealed class JniType
    {
        internal JniType(string name)
        {
            Name = name;
            PeerReference = new JniObjectReference(JniHandles.NewValue(name));
        }

        public string Name { get; }

        public JniObjectReference PeerReference { get; }
    }

    public class JniPeerMembers
    {
        private JniType _peerType;

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods();
            StaticMethods = new JniStaticMethods();
            StaticFields = new JniStaticFields();
            InstanceFields = new JniInstanceFields();
        }

        public string JniPeerTypeName { get; }

        public Type ManagedPeerType { get; }

        public JniType JniPeerType => _peerType ?? (_peerType = new JniType(JniPeerTypeName));

        public JniInstanceMethods InstanceMethods { get; }

        public JniStaticMethods StaticMethods { get; }

        public JniStaticFields StaticFields { get; }

        public JniInstanceFields InstanceFields { get; }

        private static JniObjectReference NewReference() => new JniObjectReference(JniHandles.NewHandle());

        public sealed class JniInstanceMethods
        {
            /// <summary>
            /// No Java constructor runs: Start only hands out a new handle and FinishCreateInstance
            /// does nothing.
            /// </summary>
            public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) => NewReference();

            public unsafe void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
            {
            }

            /// <summary>
            /// Each object-returning call gives a new reference, so calling the same getter twice
            /// yields two different peers. Over JNI the same Java object can come back each time.
            /// </summary>
            public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => NewReference();

            public unsafe JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => NewReference();

            public unsafe JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => NewReference();

            public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
            }

            public unsafe void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
            }

            public unsafe void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
            }

            public unsafe bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;

            public unsafe bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;

            public unsafe int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;

            public unsafe int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;

            public unsafe long InvokeVirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;

            public unsafe long InvokeAbstractInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
        }

        public sealed class JniStaticMethods
        {
            public unsafe JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => NewReference();

            public unsafe void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters)
            {
            }

            public unsafe bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) => false;

            public unsafe int InvokeInt32Method(string encodedMember, JniArgumentValue* parameters) => 0;

            public unsafe long InvokeInt64Method(string encodedMember, JniArgumentValue* parameters) => 0;
        }

        public sealed class JniStaticFields
        {
            private readonly System.Collections.Generic.Dictionary<string, JniObjectReference> _objects = new System.Collections.Generic.Dictionary<string, JniObjectReference>();

            /// <summary>
            /// A static object field keeps one reference, so a singleton such as an enum constant
            /// maps to one peer.
            /// </summary>
            public JniObjectReference GetObjectValue(string encodedMember)
            {
                lock (_objects)
                {
                    if (!_objects.TryGetValue(encodedMember, out var reference))
                    {
                        reference = NewReference();
                        _objects[encodedMember] = reference;
                    }

                    return reference;
                }
            }
        }

        public sealed class JniInstanceFields
        {
            /// <summary>
            /// Each read returns a new reference, so two reads of one field never give the same
            /// peer, unlike a real instance field.
            /// </summary>
            public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) => NewReference();
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method, AllowMultiple = false)]
    public sealed class JavaTypeParametersAttribute : Attribute
    {
        public JavaTypeParametersAttribute(string[] typeParameters)
        {
            TypeParameters = typeParameters;
        }

        public string[] TypeParameters { get; }
    }

    public static class TypeManager
    {
        private static readonly System.Collections.Generic.List<Tuple<string[], Converter<string, Type>[]>> _packages = new System.Collections.Generic.List<Tuple<string[], Converter<string, Type>[]>>();

        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
        {
            lock (_packages)
            {
                _packages.Add(Tuple.Create(packages, lookups));
            }
        }

        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            foreach (var mapping in mappings)
            {
                var separator = mapping.IndexOf(':');
                if (separator > 0 && string.CompareOrdinal(mapping, 0, javaType, 0, separator) == 0 && javaType.Length == separator)
                {
                    return mapping.Substring(separator + 1);
                }
            }

            return null;
        }
    }

    public static class JavaObjectExtensions
    {
        public static TResult JavaCast<TResult>(this IJavaObject instance)
            where TResult : class, IJavaObject
        {
            // This is only a C# type test. An instance whose managed type does not implement
            // TResult gives null, where Mono.Android checks the Java type and may create a TResult
            // peer or throw InvalidCastException.
            return instance as TResult;
        }
    }
}
