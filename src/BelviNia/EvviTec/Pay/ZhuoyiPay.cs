/*
 * Zhuoyi adapter that creates its own Java object, gives it two keys and registers the result
 * callback names. Pay sends the price in hundredths as a string.
 */
using System;
using System.Globalization;
using UnityEngine;


namespace BelviNia.EvviTec.Pay
{
    public class ZhuoyiPay : PayBase
    {
        public ZhuoyiPay()
        {

        }

        public override void Init(params string[] key)
        {
            // Only the first Init creates and initializes the object. Later calls do nothing, even
            // if they pass different keys.
            if(jo== null)
            {
                jo = new AndroidJavaObject("com.zhuoyi.pay.Main");
                jo.Call("init", key[0], key[1]);
                jo.Call("setCallBack", "TJSDK", "OnPayResult");
            }
        }

        public override void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;

            // "2.5" becomes "250".
            jo.Call("pay",((int)( decimal.Parse(moneyAmount, CultureInfo.InvariantCulture) * 100)).ToString(), productName, produceDesc);

            this.payCallBack = payCallBack;
        }
    }

}
