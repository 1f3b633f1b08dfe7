// Stand-in for Unity's Android Java bridge and the channel SDKs behind it (billing, sign-in, ads,
// analytics). It prints each call and keeps it where a test can read it, and answers as the Java
// side does: later, on the main thread, by a message to a scene object or to a proxy.
// Pay answers unpaid; only a test's own call to AnswerNextPayPaid makes it answer paid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> Calls = new List<string>();
        static string callbackObject;
        static string callbackMethod;
        static AndroidJavaProxy proxy;
        static string paidOrder;
        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        internal static void Reset()
        {
            Calls.Clear();
            callbackObject = "TJSDK";
            callbackMethod = "OnPayResult";
            proxy = null;
            paidOrder = null;
        }

        static AndroidJavaObject()
        {
            Reset();
        }

        // A test's own call: the next pay answers paid with this order id.
        public static void AnswerNextPayPaid(string orderId)
        {
            paidOrder = orderId;
        }

        // Sends a result as the Java side does, where setCallBack or setUnityCallBack said.
        public static void Send(string result)
        {
            if (proxy != null)
            {
                proxy.Invoke("OnCallback", new object[] { result });
            }
            else
            {
                GameObject.Find(callbackObject)?.SendMessage(callbackMethod, result);
            }
        }

        void Record(string method, object[] args)
        {
            string call = method + "(" + string.Join(", ", args.Select(a => a is string s ? "\"" + s + "\"" : a ?? "null")) + ")";
            Calls.Add(call);
            Debug.Log("[java] " + className + "." + call);
        }

        public void Call(string method, params object[] args)
        {
            Record(method, args);
            switch (method)
            {
                case "setCallBack":
                    callbackObject = (string)args[0];
                    callbackMethod = (string)args[1];
                    break;
                case "setUnityCallBack":
                    proxy = (AndroidJavaProxy)args[0];
                    break;
                case "pay":
                    string result = paidOrder == null ? "1" : "0|" + paidOrder;
                    paidOrder = null;
                    EngineHost.Post(() => Send(result));
                    break;
                case "showIncent":
                case "showInsert":
                    // A shown ad reports that it was watched.
                    EngineHost.Post(() => GameObject.Find("TJSDK")?.SendMessage("OnAdResult", "0"));
                    break;
            }
        }

        // Ads are ready.
        public T Call<T>(string method, params object[] args)
        {
            Record(method, args);
            return typeof(T) == typeof(bool) ? (T)(object)true : default;
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly AndroidJavaObject activity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");

        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return fieldName == "currentActivity" ? (T)(object)activity : default;
        }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            GetType().GetMethod(methodName).Invoke(this, args);
            return null;
        }
    }
}
