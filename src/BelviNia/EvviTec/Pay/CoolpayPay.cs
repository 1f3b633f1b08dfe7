/*
 * Coolpay adapter over PayBase. Init registers the result callback names on Unity's current
 * Android activity and initializes it with two keys and an integer. Login runs only when
 * requested, and Pay sends the price in hundredths as a string.
 */
using System;
using System.Globalization;
using UnityEngine;


namespace BelviNia.EvviTec.Pay
{
    public class CoolpayPay : PayBase
    {

        public CoolpayPay()
        {

        }

        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            // key[2] must be an integer string; "1.5" throws FormatException.
            jo.Call("init", key[0], key[1], int.Parse(key[2]));
        }

        public override void OnLoginGame()
        {
            jo.Call("login");
        }

        //游戏支付
        public override void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;

            // The hundredths value goes out as a string: "3" becomes "300".
            jo.Call("pay", ((int)(decimal.Parse(moneyAmount, CultureInfo.InvariantCulture) * 100)).ToString(), productName, produceDesc);

            this.payCallBack = payCallBack;
        }

        /// <summary>
        /// This SDK's orientation codes, held as strings.
        /// </summary>
        public class Direction
        {
            public const string landscape = "0";
            public const string portrait = "1";
        }

    }
}
