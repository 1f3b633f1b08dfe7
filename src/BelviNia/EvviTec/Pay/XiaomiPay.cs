/*
 * Xiaomi adapter that creates its own Java object, initializes it with two keys, registers the
 * callback names and logs in. Its Pay sends an integer code rather than a price.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    public class XiaomiPay : PayBase
    {
        public XiaomiPay()
        {

        }

        public override void Init(params string[] key)
        {
            jo = new AndroidJavaObject("com.mi.pay.Main");
            jo.Call("init", key[0], key[1]);
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            OnLoginGame();
        }

        public override void OnLoginGame()
        {
            jo.Call("login");
        }
        public override void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
        {
            // moneyAmount must be an integer string. "5.00" throws FormatException after these
            // fields are set but before payCallBack is stored.
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;

            //////   1 :1元, 2: 5元,  3: 10元, 4: 50元, 5:100元
            jo.Call("pay", int.Parse(mMoneyAmount));
            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }
    }

}
