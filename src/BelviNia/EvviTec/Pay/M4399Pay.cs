/*
 * Adapter that creates its own Java object and initializes it with two keys and an integer. Pay
 * sends the raw amount string with the product name, and results go straight through to
 * PayBase.OnPayResult.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    public class M4399Pay : PayBase
    {
        public M4399Pay()
        {

        }

        public override void Init(params string[] key)
        {
            jo = new AndroidJavaObject("com.m4399.pay.Main");
            // key[2] must parse as an int.
            jo.Call("init", key[0], key[1], int.Parse(key[2]));
        }

        public override void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;

            // No description is sent, and the amount is not converted.
            jo.Call("pay", moneyAmount, productName);
            this.payCallBack = payCallBack;
        }

        /// <summary>
        /// This only delegates, so it behaves exactly like PayBase's handler.
        /// </summary>
        public override void OnPayResult(string result)
        {
            base.OnPayResult(result);
        }


        /// <summary>
        /// Orientation codes held as strings, with separate values for the two _op variants.
        /// </summary>
        public class Direction
        {
            public const string landscape = "0";
            public const string portrait = "1";
            public const string landscape_op = "8";
            public const string portrait_op = "9";
        }
    }
}
