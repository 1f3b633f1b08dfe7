/*
 * Qihoo adapter. Init binds Unity's current Android activity, registers the result callback names
 * and starts the SDK login. Account switch and quit go to their own activity methods, and Pay
 * sends the price in hundredths as a string.
 */
using System;
using System.Globalization;
using UnityEngine;


namespace BelviNia.EvviTec.Pay
{
    public class QihooPay : PayBase
    {
        public QihooPay()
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
            jo.Call("doSdkLogin");
        }

        public override void OnSwitchAccount()
        {
            jo.Call("doSdkSwitchAccount");
        }
        /// <summary>
        /// 支付
        /// </summary>
        public override void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;

            // For example, "30" becomes "3000".
            jo.Call("pay", ((int)(decimal.Parse(moneyAmount, CultureInfo.InvariantCulture) * 100)).ToString(), productName, produceDesc);

            this.payCallBack = payCallBack;
        }

        // 退出游戏
        public override void OnExitGame()
        {
            // TJTools.QuitGame is not called here as it is in the base; only doSdkQuit runs.
            jo.Call("doSdkQuit");
        }
    }
}
