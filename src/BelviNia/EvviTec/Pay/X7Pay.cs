/*
 * X7 adapter that creates its own Java object, gives it two keys and then registers the result
 * callback names.
 */
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    public class X7Pay : PayBase
    {
        public X7Pay()
        {
        }

        public override void Init(params string[] key)
        {
            jo = new AndroidJavaObject("com.x7pay.Main");
            jo.Call("init", key[0], key[1]);
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
        }
    }
}
