/*
 * Meizu adapter that binds Unity's current Android activity, gives it three keys, logs in, and
 * only then registers the result callback names. Purchases use PayBase.Pay with the amount string
 * unchanged.
 */
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    public class MeizuPay : PayBase
    {
        public MeizuPay()
        {

        }

        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            jo.Call("init", key[0], key[1], key[2]);
            jo.Call("login");
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
        }

    }

}
