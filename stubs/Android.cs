// Stand-in for Unity's bridge to Java (AndroidJavaClass, AndroidJavaObject) and for the two Java
// classes the game names: the Unity player's and the one that reads the device's uptime. A class
// name is looked up as a C# class of the same full name in this library.
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly IntPtr raw;
        public AndroidJavaObject(IntPtr raw) { this.raw = raw; }
        public IntPtr GetRawObject() { return raw; }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        const BindingFlags Static = BindingFlags.Static | BindingFlags.Public;
        readonly Type type;

        public AndroidJavaClass(string className) : base(IntPtr.Zero)
        {
            type = typeof(AndroidJavaClass).Assembly.GetType(className);
            if (type == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public T GetStatic<T>(string fieldName)
        {
            FieldInfo f = type.GetField(fieldName, Static);
            return (T)(f != null ? f.GetValue(null) : type.GetProperty(fieldName, Static).GetValue(null));
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)type.GetMethod(methodName, Static).Invoke(null, args.Length == 0 ? null : args);
        }
    }
}

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        delegate void SendMessageFunction(IntPtr gameObject, IntPtr method, IntPtr message);

        static readonly SendMessageFunction sender = (o, m, s) =>
            UnitySendMessage(Marshal.PtrToStringUTF8(o), Marshal.PtrToStringUTF8(m), Marshal.PtrToStringUTF8(s));

        /// <summary>Its raw object is the function through which native code sends messages back.</summary>
        public static readonly UnityEngine.AndroidJavaObject currentActivity =
            new UnityEngine.AndroidJavaObject(Marshal.GetFunctionPointerForDelegate(sender));

        /// <summary>Delivered on the next frame, as the engine does with messages from Java.</summary>
        public static void UnitySendMessage(string gameObject, string method, string message)
        {
            UnityEngine.Engine.Post(() =>
            {
                UnityEngine.GameObject target = UnityEngine.GameObject.Find(gameObject);
                if (target != null) target.SendMessage(method, message);
            });
        }
    }
}

namespace com.ValvoDex.CrazyTofu
{
    public static class Unitls
    {
        /// <summary>Milliseconds since the machine started, as text.</summary>
        public static string GetDeviceRunningTime() { return Environment.TickCount64.ToString(); }
    }
}
