/*
 * Papa adapter. Init binds Unity's current Android activity, registers the result callback names
 * and logs in. Pay sends the price as a string with two decimals, and exit is forwarded to the
 * activity.
 */
using System;
using System.Globalization;
using UnityEngine;


namespace BelviNia.EvviTec.Pay
{
    public class PapaPay : PayBase
    {
        public PapaPay()
        {

        }

        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            OnLoginGame();
        }

        public override void OnLoginGame()
        {
            jo.Call("login");
        }
        public override void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;

            // The amount is parsed as a float and reformatted in invariant culture, so "6" becomes
            // "6.00" and "0.5" becomes "0.50". mMoneyAmount still holds the original text, so
            // analytics receives "6".
            jo.Call("pay", float.Parse(moneyAmount, CultureInfo.InvariantCulture).ToString("0.00", CultureInfo.InvariantCulture), productName, produceDesc);

            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }
    }
}
