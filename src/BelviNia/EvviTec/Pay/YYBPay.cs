/*
 * YYB adapter. Init registers the callback names on Unity's current Android activity, initializes
 * it with one key and logs in as a guest. Account switch goes to its own activity method, and Pay
 * scales the price by 10 rather than 100 and sends it as a string.
 */
using System;
using System.Globalization;
using UnityEngine;


namespace BelviNia.EvviTec.Pay
{
    public class YYBPay : PayBase
    {
        public YYBPay()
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
            OnLoginGame();

        }

        public override void OnLoginGame()
        {
            jo.Call("login_guest");
        }

        //切换账户
        public override void OnSwitchAccount()
        {
            jo.Call("doSdkSwitchAccount");
        }

        //游戏支付
        public override void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;

            // "6" becomes "60", and "0.55" becomes "5" after truncation.
            jo.Call("pay", ((int)(decimal.Parse(moneyAmount, CultureInfo.InvariantCulture) * 10)).ToString(), productName, produceDesc);

            this.payCallBack = payCallBack;
        }

    }
}
