/*
 * Holds the reward tip's images and toggles its two views, the three-reward group and the
 * single-reward view, each shown or hidden as its own object. The last StuffTip to wake becomes
 * the static instance.
 */
using UnityEngine;
using UnityEngine.UI;

// Shows the reached rewards: the three together, or the last one alone
public class StuffTip : MonoBehaviour
{
    public static StuffTip instance;

    public GameObject ThreeTip;
    public Image Stuff1;
    public Image Stuff2;
    public Image Stuff3;
    public GameObject OnlyTip;
    public Image StuffOnly;

    void Awake()
    {
        // Callers reach the tip through instance, so it must have woken before use.
        instance = this;
    }

    public void SetStuff1_Sprite(Sprite sprite)
    {
        Stuff1.sprite = sprite;
    }

    public void SetStuff2_Sprite(Sprite sprite)
    {
        Stuff2.sprite = sprite;
    }

    public void SetStuff3_Sprite(Sprite sprite)
    {
        Stuff3.sprite = sprite;
    }

    public void SetStuffOnly_Sprite(Sprite sprite)
    {
        StuffOnly.sprite = sprite;
    }

    public void StuffTipShow()
    {
        ThreeTip.SetActive(true);
    }

    public void StuffTipHide()
    {
        ThreeTip.SetActive(false);
    }

    public void StuffOnlyTipShow()
    {
        OnlyTip.SetActive(true);
    }

    public void StuffTipOnlyHide()
    {
        OnlyTip.SetActive(false);
    }
}
