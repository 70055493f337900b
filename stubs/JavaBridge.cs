// Stand-in for the Android Java bridge. No JVM runs here: CreateInstance records the Java class
// and its arguments and hands out a new non-zero handle in place of a Java object.
using System;
using System.Threading;
using Google.Developers;

namespace Google.Developers
{
    public class JavaObjWrapper
    {
        static long lastHandle;

        public IntPtr RawObject { get; private set; }
        /// <summary>Stand-in only: the Java class and constructor arguments of a created instance.</summary>
        public string ClassName { get; private set; }
        public object[] Arguments { get; private set; }

        protected JavaObjWrapper() { }
        public JavaObjWrapper(IntPtr rawObject) { RawObject = rawObject; }

        public void CreateInstance(string clazzName, params object[] args)
        {
            ClassName = clazzName;
            Arguments = args;
            RawObject = new IntPtr(Interlocked.Increment(ref lastHandle));
        }
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result { }

    public class GoogleApiClient : JavaObjWrapper
    {
        public GoogleApiClient(IntPtr ptr) : base(ptr) { }
    }
}
