/*
 * Adapter that binds Unity's current Android activity and registers the result callback names
 * without keys. Pay forwards the amount string unchanged, and exit goes to the activity instead of
 * TJTools.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    public class ZhuoyiOldPay : PayBase
    {
        public ZhuoyiOldPay()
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


        public override void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;

            // The amount is sent unconverted, together with the name and description.
            jo.Call("pay", moneyAmount, productName, produceDesc);

            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }

    }
}
