/*
 * IapPay adapter that creates its own Java object, sets two keys, then initializes the object with
 * four more values. Pay, results and exit all come from PayBase.
 */
using UnityEngine;


namespace BelviNia.EvviTec.Pay
{
    public class IapPay : PayBase
    {

        public IapPay()
        {
        }

        public override void Init(params string[] key)
        {
            jo = new AndroidJavaObject("com.iapppay.Main");
            jo.Call("setKey", key[2], key[3]);
            // key needs six entries, and key[4] must be an integer string.
            jo.Call("init", key[0], key[1], int.Parse(key[4]), key[5]);
        }

        public class Direction
        {

            public const string landscape = "0";
            public const string portrait = "1";
            public const string landscape_op = "6";
        }
    }
}
