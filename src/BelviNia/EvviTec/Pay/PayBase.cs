/*
 * Common base for the payment adapters. A subclass's Init puts the Java object to drive into jo.
 * Pay records the amount, name and description and stores the caller's callback. The Java side
 * later reports a '|'-separated result to OnPayResult, which fires that callback once and, on
 * success, passes the recorded amount and name to TJSDKBase analytics. Init, login and account
 * switch only log an error unless overridden, and exit quits through TJTools.
 */
using System;
using BelviNia.EvviTec.Tools;
using BelviNia.Tools;
using UnityEngine;

#pragma warning disable CS0108 // 成员隐藏继承的成员;缺少 new 关键字
namespace BelviNia.EvviTec.Pay
{
    public class PayBase:TJLogger
    {
        /// <summary>
        /// This stays null until a subclass's Init sets it. A Pay or other Java call before then
        /// throws NullReferenceException.
        /// </summary>
        protected AndroidJavaObject jo = null;
        /// <summary>
        /// Holds the callback for the latest purchase. A new Pay replaces it, and OnPayResult
        /// clears it after one call.
        /// </summary>
        protected Action<bool> payCallBack = null;

        protected string mMoneyAmount;
        protected string mProductName;
        protected string mProduceDesc;

        public PayBase()
        {

        }

        public virtual void Init(params string[] key)
        {
            TJLogError("请重载 Init 方法");
        }

        /// <summary>
        /// 支付（普通）
        /// </summary>
        public virtual void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;

            // The default sends the amount string unchanged; most subclasses override Pay to
            // convert it first.
            jo.Call("pay", moneyAmount, productName, produceDesc);

            this.payCallBack = payCallBack;
        }

        /// <summary>
        /// 支付结果的回调
        /// </summary>
        public virtual void OnPayResult(string result)
        {
            //根据返回支付结果，可用来发道具

            string[] pinfo = result.Split('|');
            // Only the first field is checked: "0" means success, "1" failure and "-1" cancel.
            // Anything else, including an empty result, is ignored, and a null result throws.
            if ("0" == pinfo[0])
            {
                TJLog("支付成功");
                if (null != payCallBack)
                {
                    payCallBack(true);
                    // The callback is cleared right after it is called, so a repeated result is
                    // not delivered to it again.
                    payCallBack = null;
                }
                // Analytics runs even when no callback is set, and it uses the values from the
                // last Pay.
                TJSDKBase.Instance.AnalyzePay(mMoneyAmount, mProductName, null);
            }
            else if ("1" == pinfo[0])
            {
                TJLog("支付失败");
                if (null != payCallBack)
                {
                    payCallBack(false);
                    payCallBack = null;
                }
            }
            else if ("-1" == pinfo[0])
            {
                TJLog("支付取消");
                if (null != payCallBack)
                {
                    payCallBack(false);
                    payCallBack = null;
                }
            }
        }

        //登录
        public virtual void OnLoginGame()
        {
            TJLogError("请重载 OnLoginGame 方法");
        }
    
        //切换账号
        public virtual void OnSwitchAccount()
        {
            TJLogError("请重载 OnSwitchAccount 方法");
        }

        //退出
        public virtual void OnExitGame()
        {
            TJTools.Instance.QuitGame();
        }
    }
}
