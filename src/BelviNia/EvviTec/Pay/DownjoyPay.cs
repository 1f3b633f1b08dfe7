/*
 * Downjoy adapter that creates its own instance of a Java class instead of using the Unity
 * activity. Init gives that object three keys and the result callback names, and Pay forwards the
 * amount string as given.
 */
using System;
using UnityEngine;


namespace BelviNia.EvviTec.Pay
{
    public class DownjoyPay : PayBase
    {
        public DownjoyPay()
        {

        }

        public override void Init(params string[] key)
        {
            jo = new AndroidJavaObject("com.downjoy.pay.Main");
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            jo.Call("init", key[0], key[1], key[2]);
        }

        public override void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;

            // Only the amount reaches Java. productName is kept only for the analytics call in
            // PayBase.OnPayResult.
            jo.Call("pay", moneyAmount);
            this.payCallBack = payCallBack;
        }

    }
}
