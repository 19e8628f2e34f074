// Stand-in for Mono.Android's java.io, java.util and java.util.concurrent types that bindings name.
using System;

namespace Java.IO
{
    public interface ISerializable : Android.Runtime.IJavaObject
    {
    }

    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            // AbsolutePath is the path exactly as given. Java resolves a relative path against the
            // working directory.
            AbsolutePath = path;
        }

        public string AbsolutePath { get; }

        public string Path => AbsolutePath;
    }
}

namespace Java.Util
{
    public class Date : Java.Lang.Object
    {
        public Date()
        {
            Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        public Date(long time)
        {
            Time = time;
        }

        public long Time { get; }
    }
}

namespace Java.Util.Concurrent
{
    public interface IExecutor : Android.Runtime.IJavaObject
    {
        void Execute(Java.Lang.IRunnable command);
    }

    public interface IExecutorService : IExecutor
    {
    }

    public interface IScheduledExecutorService : IExecutorService
    {
    }
}
