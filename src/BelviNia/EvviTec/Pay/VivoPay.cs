/*
 * Vivo adapter that registers the result callback names on Unity's current Android activity and
 * initializes it with three keys. Pay sends the price as a string with two decimals, and exit is
 * forwarded to the activity.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    public class VivoPay : PayBase
    {
        public enum PayType
        {
            board,//控制面板上的方式，一般闪烁在静态二维码上
            weixin,//微信扫一扫
            alipay,//支付宝扫一扫
        }

        public VivoPay()
        {

        }

        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            jo.Call("init", key[0], key[1], key[2]);
        }


        public override void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
        {
            // Unlike PapaPay, the formatted value is stored as well as sent, so an input of "6" is
            // reported to analytics as "6.00".
            mMoneyAmount = float.Parse(moneyAmount, CultureInfo.InvariantCulture).ToString("0.00", CultureInfo.InvariantCulture);
            mProductName = productName;
            mProduceDesc = produceDesc;

            jo.Call("pay", mMoneyAmount, productName, produceDesc);

            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }
    }

}
