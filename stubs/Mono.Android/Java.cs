// Stand-in for Mono.Android's Java bindings (Java.Lang, Java.Lang.Reflect, Java.Util, Java.IO, Java.Net): what the head calls.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

namespace Java.Lang
{
    // Every peer has its own handle.
    public class Object
    {
        static long lastHandle;

        public IntPtr Handle { get; } = new IntPtr(Interlocked.Increment(ref lastHandle));

        public Class Class => new Class(GetType());

        public static implicit operator Object(int value) => new Integer(value);
    }

    public sealed class Integer : Object
    {
        public static Class Type { get; } = new Class(typeof(int));

        public Integer(int value) { Value = value; }

        public int Value { get; }
    }

    public sealed class Class : Object
    {
        internal Class(System.Type type) { NetType = type; }

        internal System.Type NetType { get; }

        // Finds the method by its Java name, hidden ones too.
        public Reflect.Method GetMethod(string name, params Class[] parameterTypes)
        {
            var types = parameterTypes.Select(c => c.NetType).ToArray();
            var method = NetType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase)
                    && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(types));
            // Java's getMethod would throw NoSuchMethodException and see only public methods;
            // names here also match regardless of case.
            if (method == null)
                throw new MissingMethodException(name);
            return new Reflect.Method(method);
        }
    }
}

namespace Java.Lang.Reflect
{
    public sealed class Method : Java.Lang.Object
    {
        readonly MethodInfo method;

        internal Method(MethodInfo method) { this.method = method; }

        public Java.Lang.Object Invoke(Java.Lang.Object obj, params Java.Lang.Object[] args)
        {
            try
            {
                return (Java.Lang.Object)method.Invoke(obj, args.Select(a => a is Integer i ? (object)i.Value : a).ToArray());
            }
            catch (TargetInvocationException e)
            {
                // Java wraps the method's exception in InvocationTargetException; here the inner
                // exception is rethrown as is.
                throw e.InnerException;
            }
        }
    }
}

namespace Java.Util
{
    public sealed class UUID : Java.Lang.Object
    {
        UUID(Guid value) { Value = value; }

        public Guid Value { get; }

        public static UUID FromString(string name) => new UUID(Guid.Parse(name));
    }
}

namespace Java.IO
{
    public class IOException : System.Exception
    {
        public IOException(string message) : base(message) { }
    }

    public abstract class Writer : Java.Lang.Object
    {
        public abstract void Write(string str);
        public abstract void Close();
    }

    // Encodes with the platform default charset, UTF-8 on Android.
    public class OutputStreamWriter : Writer
    {
        readonly System.IO.Stream stream;

        public OutputStreamWriter(System.IO.Stream stream) { this.stream = stream; }

        public override void Write(string str)
        {
            var bytes = Encoding.UTF8.GetBytes(str);
            stream.Write(bytes, 0, bytes.Length);
        }

        public override void Close() => stream.Dispose();
    }

    public class BufferedWriter : Writer
    {
        readonly Writer writer;
        readonly StringBuilder buffer = new StringBuilder();

        public BufferedWriter(Writer writer) { this.writer = writer; }

        /// <summary>
        /// Text builds up until Close, with no size limit; Java's BufferedWriter also writes out
        /// when its buffer fills or on flush.
        /// </summary>
        public override void Write(string str) => buffer.Append(str);

        public override void Close()
        {
            writer.Write(buffer.ToString());
            buffer.Clear();
            writer.Close();
        }
    }
}

namespace Java.Net
{
    // The host's network interfaces, by name.
    public sealed class NetworkInterface : Java.Lang.Object
    {
        readonly System.Net.NetworkInformation.NetworkInterface nic;

        NetworkInterface(System.Net.NetworkInformation.NetworkInterface nic) { this.nic = nic; }

        public static NetworkInterface GetByName(string name)
        {
            var nic = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n.Name == name);
            return nic == null ? null : new NetworkInterface(nic);
        }

        public byte[] GetHardwareAddress() => nic.GetPhysicalAddress().GetAddressBytes();
    }
}
