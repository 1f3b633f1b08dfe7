/*
 * Sougou adapter that registers the result callback names on Unity's current Android activity and
 * initializes it with one key. It sends prices as whole units and forwards exit to the activity.
 */
using System;
using System.Globalization;
using UnityEngine;


namespace BelviNia.EvviTec.Pay
{
    public class SougouPay : PayBase
    {

        public SougouPay()
        {

        }

        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            jo.Call("init", key[0]);
        }

        public override void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;

            // The price is sent in whole units, not hundredths. The float is truncated, so "6.9"
            // is sent as 6 and "0.5" as 0.
            jo.Call("pay", (int)float.Parse(moneyAmount, CultureInfo.InvariantCulture), productName, produceDesc);

            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }

    }

}
