/*
 * Migu adapter that creates its own Java object and initializes it without keys before registering
 * the result callback names. Its Pay sends a billing index rather than a price.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    public class MiguPay : PayBase
    {

        public MiguPay()
        {
        }

        public override void Init(params string[] key)
        {
            jo = new AndroidJavaObject("com.migu.Main");
            jo.Call("init");
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
        }

        public override void Pay(string billingIndex, string productName, string produceDesc, Action<bool> payCallBack)
        {
            // The billing index is stored as mMoneyAmount, so PayBase.OnPayResult reports that
            // index to AnalyzePay as the amount.
            mMoneyAmount = billingIndex;
            mProductName = productName;
            mProduceDesc = produceDesc;

            jo.Call("pay", 2, billingIndex);
            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }
    }
}
