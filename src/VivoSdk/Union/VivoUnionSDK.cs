/*
 * Calls a Java helper class through JNI on Android to initialize the vivo Union SDK, request
 * permissions, log in and show the exit dialog, passing the current Unity activity to each call.
 * The activity is fetched from UnityPlayer once and cached in a static field. For exit, a C#
 * IVivoExitCallback is wrapped in an AndroidJavaProxy that implements the Java callback interface,
 * so the SDK's cancel or confirm reaches C#. The default VivoExitCallback logs both outcomes and
 * quits the app on confirm.
 */
using UnityEngine;

namespace VivoSdk.Union
{
    public class VivoUnionSDK
    {
        /// <summary>
        /// Fully qualified Java class name; every call is a static method on it, and a wrong name
        /// fails at runtime when the class is created.
        /// </summary>
        private static string SDK_CLS_NAME = "com.zalvivia.breakit.vivo.VivoUnionSDKHelper";
        private static AndroidJavaObject activity;

        /// <summary>
        /// 初始化联运SDK
        /// </summary>
        /// <param name="appId">应用ID（vivo开发者平台应用管理界面APP ID）</param>
        /// <param name="appKey">应用Key（vivo开发者平台应用管理界面APP KEY）</param>
        /// <param name="cpId">CPID编码（vivo开发者平台联网中心CP信息界面CPID）</param>
        /// <param name="debug">debug开关（true表示可以打印log，false表示不打印log）</param>
        public static void init(string appId, string appKey, string cpId, bool debug)
        {
            AndroidJavaClass cls = new AndroidJavaClass(SDK_CLS_NAME);
            // Arguments go in the order activity, appId, appKey, cpId, debug, which has to match
            // the Java method's parameters.
            cls.CallStatic("init", new object[] { getActivity(), appId, appKey, cpId, debug });
        }

        /// <summary>
        /// 请求权限
        /// </summary>
        public static void requestPermissionIfNecessary()
        {
            AndroidJavaClass cls = new AndroidJavaClass(SDK_CLS_NAME);
            cls.CallStatic("requestPermissionIfNecessary", new object[] { getActivity() });
        }

        /// <summary>
        /// 登录账户
        /// </summary>
        public static void login()
        {
            AndroidJavaClass cls = new AndroidJavaClass(SDK_CLS_NAME);
            cls.CallStatic("login", new object[] { getActivity() });
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        public static void exit(IVivoExitCallback callback)
        {
            AndroidJavaClass cls = new AndroidJavaClass(SDK_CLS_NAME);
            // Inside this class the name resolves to the nested proxy, not the public
            // VivoExitCallback below; the proxy wraps callback.
            cls.CallStatic("exit", new object[] { getActivity(), new VivoExitCallback(callback) });
        }

        /// <summary>
        /// The method names must match the Java interface so the proxy can route SDK calls to them;
        /// with a null listener, both callbacks do nothing.
        /// </summary>
        private sealed class VivoExitCallback : AndroidJavaProxy
        {
            private readonly IVivoExitCallback listener;

            internal VivoExitCallback(IVivoExitCallback listener) : base("com.vivo.unionsdk.open.VivoExitCallback")
            {
                this.listener = listener;
            }

            public void onExitCancel()
            {
                if (listener != null)
                    listener.onExitCancel();
            }

            public void onExitConfirm()
            {
                if (listener != null)
                    listener.onExitConfirm();
            }

        }

        internal static AndroidJavaObject getActivity()
        {
            // Only the first call looks up the activity; later calls reuse the cached object.
            if (activity == null)
            {
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }

            return activity;
        }
    }

    /// <summary>
    /// Default exit listener; passing it to exit makes a confirm end the app through
    /// Application.Quit.
    /// </summary>
    public class VivoExitCallback : IVivoExitCallback
    {
        public void onExitCancel()
        {
            Debug.LogError("VivoExitCallback -> onExitCancel");
        }

        public void onExitConfirm()
        {
            Debug.LogError("VivoExitCallback -> onExitConfirm");
            Application.Quit();
        }
    }
}
