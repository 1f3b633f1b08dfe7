/*
 * Huawei adapter over PayBase. Init gives Unity's current Android activity seven keys and logs in,
 * and OnSwitchAccount calls the activity's showfloat method. Its OnPayResult extends the base
 * handling: after a success it also clears a cached request id on the Java side. A "restore"
 * result re-grants an earlier product, clears that product's request id and awards its contents.
 */
using System;
using UnityEngine;


namespace BelviNia.EvviTec.Pay
{
    public class HuaweiPay : PayBase
    {
        public HuaweiPay()
        {

        }

        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            // key needs at least seven entries.
            jo.Call("init", key[0], key[1], key[2], key[3], key[4], key[5], key[6]);
            OnLoginGame();
        }

        public override void OnLoginGame()
        {
            jo.Call("loginGame");
        }

        public override void OnSwitchAccount()
        {
            jo.Call("showfloat");
        }

        /// <summary>
        /// This uses the same status codes as PayBase.OnPayResult, but it does not call the base
        /// method. Any change to the base handling must therefore be repeated here.
        /// </summary>
        public override void OnPayResult(string result)
        {
            //根据返回支付结果，可用来发道具

            string[] pinfo = result.Split('|');
            if ("0" == pinfo[0])
            {
                TJLog("支付成功");
                // A success result carries the request id as its second field, and that id is
                // passed back to Java for removal. A bare "0" would throw IndexOutOfRangeException
                // here, before the callback fires.
                jo.Call("removeCacheRequestId", pinfo[1]);
                if (null != payCallBack)
                {
                    payCallBack(true);
                    payCallBack = null;
                }
                // As in the base class, analytics uses the amount and name recorded by the most
                // recent Pay call.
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

            else if (pinfo[0] == "restore")
            {

                // Restore results read "restore|productName|requestId". The product checks are
                // separate ifs, but pinfo[1] can equal at most one name, so at most one branch
                // runs. An unknown name grants nothing and leaves its request id cached. No
                // restore branch touches payCallBack or analytics.
                if (pinfo[1] == "1元恢复10个垃圾桶")
                {
                    TJLog("恢复购买：" + pinfo[1]);
                    jo.Call("removeCacheRequestId", pinfo[2]);
                    // Every recognized restore sets Global.HasRemoveAd before it grants its
                    // rewards.
                    Global.HasRemoveAd = true;
                }
                if (pinfo[1] == "1元首充礼包")
                {
                    TJLog("恢复购买：" + pinfo[1]);
                    Global.HasRemoveAd = true;
                    jo.Call("removeCacheRequestId", pinfo[2]);
                    // The flag is saved in PlayerPrefs and the scene object named "FirstPack" is
                    // hidden. GameObject.Find only returns active objects, so that object must be
                    // active or the next line throws.
                    PlayerPrefs.SetInt("FirstPack", 1);
                    GameObject.Find("FirstPack").SetActive(false);
                    // Item 13202 decides how the reward is given. Without it, 3000 coins are added
                    // directly and the item is shown in the award panel and granted. With it, the
                    // panel is opened with "coin:3000" and "100:40".
                    if (!Player.instance.allClothes.Contains(13202))
                    {
                        Debug.Log("没有珍珠项链");
                        // With the necklace owned, the award panel grants the coins instead
                        Player.instance.AddCoin(3000);
                        Debug.Log("加过金币了");
                        ClothInfo clothInfo = TemplateManager.GetTemplateData<ClothInfoData>().GetTemplate(13202);
                        UIManager.CreatePanel<AwardPanel>(true, clothInfo);
                        Player.instance.GetCloth(clothInfo);
                    }
                    else
                    {
                        Debug.Log("珍珠项链有了");
                        UIManager.CreatePanel<AwardPanel>(true, "coin:3000", "100:40");
                    }
                }

                if (pinfo[1] == "5000金币")
                {
                    TJLog("恢复购买：" + pinfo[1]);
                    Global.HasRemoveAd = true;
                    jo.Call("removeCacheRequestId", pinfo[2]);
                    UIManager.CreatePanel<AwardPanel>(true, "coin:5000");

                }
                if (pinfo[1] == "12000金币")
                {
                    TJLog("恢复购买：" + pinfo[1]);
                    Global.HasRemoveAd = true;
                    jo.Call("removeCacheRequestId", pinfo[2]);
                    UIManager.CreatePanel<AwardPanel>(true, "coin:12000");

                }
                if (pinfo[1] == "20000金币")
                {
                    TJLog("恢复购买：" + pinfo[1]);
                    Global.HasRemoveAd = true;
                    jo.Call("removeCacheRequestId", pinfo[2]);
                    UIManager.CreatePanel<AwardPanel>(true, "coin:20000");

                }
                if (pinfo[1] == "超值礼包")
                {
                    TJLog("恢复购买：" + pinfo[1]);
                    Global.HasRemoveAd = true;
                    jo.Call("removeCacheRequestId", pinfo[2]);
                    // Award entries are "key:amount" strings passed straight to AwardPanel. This
                    // pack uses "coin:3000" plus six "id:10" entries.
                    UIManager.CreatePanel<AwardPanel>(true, "coin:3000", "101:10", "102:10", "103:10", "104:10", "105:10", "106:10");
                }
                if (pinfo[1] == "特惠礼包")
                {
                    TJLog("恢复购买：" + pinfo[1]);
                    Global.HasRemoveAd = true;
                    jo.Call("removeCacheRequestId", pinfo[2]);
                    UIManager.CreatePanel<AwardPanel>(true, "coin:7000", "101:20", "102:20", "103:20", "104:20", "105:20", "106:20");
                }
                if (pinfo[1] == "钻石礼包")
                {
                    TJLog("恢复购买：" + pinfo[1]);
                    Global.HasRemoveAd = true;
                    jo.Call("removeCacheRequestId", pinfo[2]);
                    UIManager.CreatePanel<AwardPanel>(true, "coin:12000", "101:20", "102:20", "103:20", "104:20", "105:20", "106:20", "100:20");

                }
                if (pinfo[1] == "月卡")
                {
                    TJLog("恢复购买：" + pinfo[1]);
                    Global.HasRemoveAd = true;
                    jo.Call("removeCacheRequestId", pinfo[2]);
                    // The month card also marks the player through SetHasPurchase(1).
                    Player.instance.SetHasPurchase(1);
                    UIManager.CreatePanel<AwardPanel>(true, "coin:10000");

                }



            }


        }
    }
}
