// Stand-in for Unity's Android bridge (AndroidJavaClass/Object/Proxy). Calls are dispatched to small
// C# stand-ins of the Java classes the game names: the Unity activity, the vivo SDK helper (its exit
// dialog confirms through the proxy) and the game-extensions vibrator. They log what they are asked.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal readonly object m_Instance;
        internal readonly Type m_Class;

        internal AndroidJavaObject(Type cls, object instance) { m_Class = cls; m_Instance = instance; }

        /// <summary>
        /// This stub takes no constructor arguments, while Unity's takes params args for the Java
        /// constructor. A name missing from the table throws InvalidOperationException here, where
        /// Unity throws AndroidJavaException.
        /// </summary>
        public AndroidJavaObject(string className)
        {
            m_Class = AndroidStandIns.Find(className);
            m_Instance = Activator.CreateInstance(m_Class, true);
        }

        protected AndroidJavaObject(string className, bool isStatic) { m_Class = AndroidStandIns.Find(className); }

        public void Call(string methodName, params object[] args) => Invoke(m_Instance, methodName, args);
        public T Call<T>(string methodName, params object[] args) => Wrap<T>(Invoke(m_Instance, methodName, args));
        public void CallStatic(string methodName, params object[] args) => Invoke(null, methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Wrap<T>(Invoke(null, methodName, args));
        public T GetStatic<T>(string fieldName) => Wrap<T>(m_Class.GetField(fieldName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null));

        object Invoke(object target, string methodName, object[] args)
        {
            var flags = (target == null ? BindingFlags.Static : BindingFlags.Instance) | BindingFlags.Public | BindingFlags.NonPublic;
            // The method is chosen by name and argument count only, ignoring argument types; Unity
            // resolves the Java method from those types.
            var method = m_Class.GetMethods(flags).First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            return method.Invoke(target, args);
        }

        static T Wrap<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject) && !(value is AndroidJavaObject) && value != null)
                return (T)(object)new AndroidJavaObject(value.GetType(), value);
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

        /// <summary>A Java call on the interface arrives at the C# method of the same name.</summary>
        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, args);
            // Always returns null and drops the C# method's result, whereas Unity's default Invoke
            // passes the result back.
            return null;
        }
    }

    internal static class AndroidStandIns
    {
        static readonly Dictionary<string, Type> s_Classes = new Dictionary<string, Type>
        {
            { "com.unity3d.player.UnityPlayer", typeof(UnityPlayer) },
            { "com.zalvivia.breakit.vivo.VivoUnionSDKHelper", typeof(VivoUnionSDKHelper) },
            { "zalvivia.com.gameextensions.UnityGameExtensions", typeof(UnityGameExtensions) },
        };

        internal static Type Find(string className) =>
            s_Classes.TryGetValue(className, out var t) ? t : throw new InvalidOperationException("java.lang.ClassNotFoundException: " + className);

        sealed class Activity { }

        sealed class UnityPlayer
        {
            public static AndroidJavaObject currentActivity = new AndroidJavaObject(typeof(Activity), new Activity());
        }

        sealed class VivoUnionSDKHelper
        {
            public static void init(AndroidJavaObject activity, string appId, string appKey, string cpId, bool debug) => Debug.Log($"[vivo] init appId={appId}");
            public static void requestPermissionIfNecessary(AndroidJavaObject activity) => Debug.Log("[vivo] requestPermissionIfNecessary");
            public static void login(AndroidJavaObject activity) => Debug.Log("[vivo] login");
            /// <summary>The exit dialog: the player confirms it.</summary>
            public static void exit(AndroidJavaObject activity, AndroidJavaProxy callback)
            {
                Debug.Log("[vivo] exit dialog: 确定退出游戏？ -> confirm");
                callback.Invoke("onExitConfirm", Array.Empty<object>());
            }
        }

        sealed class UnityGameExtensions
        {
            readonly string m_Name;
            UnityGameExtensions(string name) { m_Name = name; }
            public static UnityGameExtensions GetInstance(string name) => new UnityGameExtensions(name);
            public void SetVibrator(long[] pattern, int repeat) => Debug.Log($"[vibrator] {m_Name} pattern [{string.Join(",", pattern)}] repeat {repeat}");
        }
    }
}
