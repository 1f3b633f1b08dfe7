/*
 * Mzw adapter. Init binds Unity's current Android activity, registers the result callback names,
 * calls initIncent with two keys and a fixed label, then logs in. Purchases use PayBase.Pay.
 */
using UnityEngine;


namespace BelviNia.EvviTec.Pay
{
    public class MzwPay : PayBase
    {
        public MzwPay()
        {

        }

        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            jo.Call("initIncent", key[0], key[1], "激励视频");
            OnLoginGame();
        }

        public override void OnLoginGame()
        {
            jo.Call("login");
        }
    }
}
