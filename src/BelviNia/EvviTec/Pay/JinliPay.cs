/*
 * Jinli adapter that only binds Unity's current Android activity and registers the result callback
 * names. Purchases use PayBase.Pay with the amount unchanged, and OnExitGame forwards to the
 * activity.
 */
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    public class JinliPay : PayBase
    {
        public JinliPay()
        {

        }

        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }
    }
}
