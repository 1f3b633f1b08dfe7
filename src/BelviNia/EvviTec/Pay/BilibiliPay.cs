/*
 * Bilibili adapter over PayBase. Init registers the result callback names on Unity's current
 * Android activity, initializes it with six keys and then logs in at once. Pay sends the price in
 * hundredths, and the results reach PayBase.OnPayResult.
 */
using System;
using System.Globalization;
using UnityEngine;


namespace BelviNia.EvviTec.Pay
{
    public class BilibiliPay : PayBase
    {
        public BilibiliPay()
        {

        }

        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            // key must hold at least six entries. Otherwise IndexOutOfRangeException is thrown
            // after the callback names are already registered.
            jo.Call("init", key[0], key[1], key[2], key[3], key[4], key[5]);
            OnLoginGame();
        }

        //登录
        public override void OnLoginGame()
        {
            jo.Call("login");
        }
        public override void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;

            // For example, "0.5" is sent as 50.
            jo.Call("pay", (int)(decimal.Parse(moneyAmount, CultureInfo.InvariantCulture) * 100), productName, produceDesc);

            this.payCallBack = payCallBack;
        }
    }
}
