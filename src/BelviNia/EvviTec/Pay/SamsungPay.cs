/*
 * Samsung adapter. Init registers the result callback names on Unity's current Android activity
 * and initializes it with seven values. Pay sends the price in hundredths as a string along with
 * the product name, and exit goes to the activity.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    public class SamsungPay : PayBase
    {
        public SamsungPay()
        {

        }

        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            // key needs seven entries, and key[5] must parse as an int.
            jo.Call("init", key[0], key[1], key[2], key[3], key[4], int.Parse(key[5]), key[6]);
        }


        public override void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;

            // "1.99" becomes "199", and the description is not sent.
            jo.Call("pay", ((int)(decimal.Parse(moneyAmount, CultureInfo.InvariantCulture) * 100)).ToString(), productName);

            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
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
