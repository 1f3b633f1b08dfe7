/*
 * Baidu adapter over PayBase. Init binds Unity's current Android activity and registers the result
 * callback names with no keys, Pay sends the price in hundredths, and OnExitGame forwards to the
 * activity.
 */
using System;
using System.Globalization;
using UnityEngine;


namespace BelviNia.EvviTec.Pay
{
    public class BaiduPay : PayBase
    {
        public BaiduPay()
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

            // "12" is sent as 1200. An unparsable amount throws FormatException before payCallBack
            // is assigned.
            jo.Call("pay", (int)(decimal.Parse(moneyAmount, CultureInfo.InvariantCulture) * 100), productName, produceDesc);

            this.payCallBack = payCallBack;
        }


        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }
    }
}
