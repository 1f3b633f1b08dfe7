/*
 * UC adapter that registers the result callback names on Unity's current Android activity,
 * initializes it with two keys and logs in; purchases use PayBase.Pay. The file also defines
 * UnityCallback, the Java proxy that OppoPay hands to its activity.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    public class UCPay : PayBase
    {
        public UCPay()
        {

        }

        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("setCallBack", "TJSDK", "OnPayResult");

            jo.Call("init", key[0], key[1]);
            OnLoginGame();
        }

        public override void OnLoginGame()
        {
            jo.Call("login");
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }
        /// <summary>
        /// Unlike the other adapters, these orientation values are words rather than digits.
        /// </summary>
        public class Direction
        {
            public const string landscape = "landscape";
            public const string portrait = "portrait";
        }
    }
}

/// <summary>
/// Implements the Java interface com.tj.sdk.UnityCallback. Java calls OnCallback by name with a
/// string, which is passed to the wrapped delegate. With a null delegate the call does nothing.
/// </summary>
public class UnityCallback : AndroidJavaProxy
{
    Action<string> onCallback;

    public UnityCallback(Action<string> action) : base("com.tj.sdk.UnityCallback")
    {
        onCallback = action;
    }

    public void OnCallback(string data)
    {
        if (null != onCallback)
        {
            onCallback(data);
        }
    }
}
