/*
 * Manages a limited supply of bin uses, each of which clears the first plan's board. BinCount and
 * GetTimes live in PlayerPrefs, so GetBin and the static ad and payment callbacks all change them,
 * while Update only reads them to label the button each frame. A use is free while BinCount is
 * above zero. At zero, GetBin offers up to three ad refills while the ad slot is open, and a paid
 * refill otherwise.
 */
using BelviNia.EvviTec.Ads;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RubbishBin : MonoBehaviour
{
    public static RubbishBin instance = null;

    private int adCount;

    /// <summary>
    /// Stored under its own PlayerPrefs key; a key that was never set reads as 0.
    /// </summary>
    public static int BinCount
    {
        get { return PlayerPrefs.GetInt("BinCount"); }
        set { PlayerPrefs.SetInt("BinCount", value); }
    }
    /// <summary>
    /// Counts refills taken so far, from ads or a purchase; Update and GetBin compare it against 3.
    /// </summary>
    public static int GetTimes
    {
        get { return PlayerPrefs.GetInt("GetTimes"); }
        set { PlayerPrefs.SetInt("GetTimes", value); }
    }

    public Button Get;
    public Text Number;

    public bool hasNum;

    // Use this for initialization
    void Awake()
    {
        instance = this;
        // Sets the stored use count back to 3 on every Awake, while GetTimes keeps its stored
        // value.
        BinCount = 3;
    }

    // Update is called once per frame
    void Update()
    {
        // Once ads are removed, only the paid offer or the remaining count is shown, and the
        // ad-offer branches below are skipped.
        if(Global.HasRemoveAd)
        {
            if (BinCount == 0)
            {
                Number.fontSize = 20;
                Number.text = "1元恢复10个";
            }
            else if (BinCount > 0)
            {
                Number.text = "剩余：" + BinCount + "个";
            }
        }
        else if (BinCount == 0 && GetTimes == 0 && TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.Open)
        {
            Number.fontSize = 20;
            Number.text = "看广告恢复3个";
        }
        else if (BinCount == 0 && GetTimes == 1 && TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.Open)
        {
            Number.fontSize = 20;
            Number.text = "看广告恢复2个";
        }
        else if (BinCount == 0 && GetTimes == 2 && TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.Open)
        {
            Number.fontSize = 20;
            Number.text = "看广告恢复1个";
        }
        else if (BinCount == 0 && (GetTimes == 3 || TJSDKBase.Instance.GetAdLocState() != AdLocation.AdLocState.Open))
        {
            Number.fontSize = 20;
            Number.text = "1元恢复10个";
        }
        else if (BinCount > 0)
        {
            Number.text = "剩余：" + BinCount + "个";
        }
    }

    static void WatchAdBin(bool result)
    {
        if (result)
        {
            // The grant shrinks with each ad watched: with GetTimes at 1 the count rises by 2,
            // then GetTimes becomes 2.
            BinCount += 3 - GetTimes;
            GetTimes++;
        }
        else
        {
            // A false result grants nothing and only shows a toast.
            TagText.Create().Set("暂无广告可观看\r\n请稍候尝试");
        }
    }

    /// <summary>
    /// A successful purchase adds 10 uses, sets NoAD and Global.HasRemoveAd, and closes the banner,
    /// so later empty bins go straight to the paid offer. A failed purchase changes nothing.
    /// </summary>
    static void BuyBin(bool result)
    {
        if (result)
        {
            GetTimes++;
            BinCount += 10;
            Player.instance.NoAD = true;
            Global.HasRemoveAd = true;
            TJSDKBase.Instance.CloseBanner();
        }
    }

    public void GetBin()
    {
        Debug.Log("垃圾桶剩余  ： " + BinCount + " 广告开关 ： " + (TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.Open) + " GetTimes = " + GetTimes);
        // Spending a use plays one effect for each index up to the first dimension of the plan's
        // node array, then refreshes the plan.
        if (BinCount > 0)
        {
            TJSDKBase.Instance.AnalyzeEvent("delete", null);
            BinCount--;

            adCount++;

            for (int i = 0; i < Plan.Plans[0].node.GetLength(0); i++)
            {
                Effect.Create2(Plan.Plans[0].blocks[i].blockType, Plan.Plans[0].blocks[i].transform.position);
            }
            SoundManager.Play(SoundManager.SoundType.bomb);
            Plan.Plans[0].Reflash();
        }
        else
        {
            // With the bin empty, a player with ads removed pays. Otherwise ads are tried while
            // fewer than three refills were taken and the slot is open, and payment is the
            // fallback.
            if (Global.HasRemoveAd)
            {
                TJSDKBase.Instance.PayAndroid("1", "1元恢复10个垃圾桶", "1元恢复10个垃圾桶", BuyBin);
            }
            else if (GetTimes < 3 && TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.Open)
            {
                TJSDKBase.Instance.AnalyzeEvent("Dustbin", null);
                // Prefers the rewarded ad and falls back to the interstitial; both report their
                // result to WatchAdBin.
                if (TJSDKBase.Instance.IsIncentReady() == true)
                {
                    Debug.Log("垃圾桶的激励准备好了");
                    TJSDKBase.Instance.ShowIncent(WatchAdBin, null);
                }
                else if (TJSDKBase.Instance.IsInsertReady() == true)
                {
                    Debug.Log("垃圾桶的开屏准备好了");
                    TJSDKBase.Instance.ShowInsert(WatchAdBin, null);
                }
                else
                {
                    TagText.Create().Set("暂无广告可观看\r\n请稍候尝试");
                }
            }
            else if (GetTimes >= 3 || TJSDKBase.Instance.GetAdLocState() != AdLocation.AdLocState.Open)
            {
                if (BinCount == 0)
                {
                    TJSDKBase.Instance.PayAndroid("1", "1元恢复10个垃圾桶", "1元恢复10个垃圾桶", BuyBin);
                }
                else
                {
                    TagText.Create().Set("本次游戏已全部使用完");
                }
            }
        }
    }
}
