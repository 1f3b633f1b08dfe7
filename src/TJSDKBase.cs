/*
 * Bridges the game to an Android activity: Awake loads SDKConfig, fetches the current activity and
 * builds the channel's pay class by reflection. Payments pass through the pay object and return
 * through OnPayResult or OnPayReciever; ads and analytics are direct calls on the activity, with
 * one pending ad callback answered by OnAdResult.
 */
using System;
using System.Linq;
using BelviNia.Data;
using BelviNia.EvviTec.Ads;
using BelviNia.EvviTec.Pay;
using LitJson;
using UnityEngine;

// Lives on the scene object "TJSDK": the Java side sends its results to that name.
public class TJSDKBase : MonoBehaviour
{
    public static TJSDKBase Instance;
    public JsonData SDKConfig;

    PayBase pay;
    AndroidJavaObject activity;
    Action<bool> adCallBack;

    void Awake()
    {
        Instance = this;
        SDKConfig = JsonMapper.ToObject(Resources.Load<TextAsset>("SDKConfig").text);
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        // The channel's pay class (ChannelId + "Pay") and its keys (the SDKData fields named after the channel)
        Type payType = typeof(PayBase).Assembly.GetTypes().First(t => t.Namespace == typeof(PayBase).Namespace && t.Name.ToLower() == SDKData.ChannelId + "pay");
        // Keys come in reflection order from static fields, cast to string.
        string[] keys = typeof(SDKData).GetFields().Where(f => f.Name.ToLower().StartsWith(SDKData.ChannelId)).Select(f => (string)f.GetValue(null)).ToArray();
        pay = (PayBase)Activator.CreateInstance(payType);
        pay.Init(keys);
    }

    public void PayAndroid(string money, string name, string desc, Action<bool> callback)
    {
        pay.Pay(money, name, desc, callback);
    }

    public void OnPayResult(string result)
    {
        pay.OnPayResult(result);
    }

    public void OnPayReciever(string result)
    {
        // Both pay entry points forward the same result to the pay class.
        pay.OnPayResult(result);
    }

    public void AnalyzeEvent(string id, string data = null)
    {
        // Null data is sent as an empty string.
        activity.Call("onEvent", id, data ?? "");
    }

    public void AnalyzePay(string money, string product, string data = null)
    {
        activity.Call("onPay", money, product, data ?? "");
    }

    public bool IsBannerReady()
    {
        return activity.Call<bool>("isBannerReady");
    }

    public void ShowBanner()
    {
        activity.Call("showBanner");
    }

    public void CloseBanner()
    {
        activity.Call("closeBanner");
    }

    public bool IsIncentReady()
    {
        return activity.Call<bool>("isIncentReady");
    }

    public void ShowIncent(Action<bool> callback, string adPos)
    {
        // A new ad replaces any callback still pending.
        adCallBack = callback;
        activity.Call("showIncent");
    }

    public bool IsInsertReady()
    {
        return activity.Call<bool>("isInsertReady");
    }

    public void ShowInsert(Action<bool> callback, string adPos)
    {
        adCallBack = callback;
        activity.Call("showInsert");
    }

    // The answer of a shown ad: "0" when it was watched
    public void OnAdResult(string result)
    {
        Action<bool> callback = adCallBack;
        // Cleared before invoking, so a callback that opens another ad keeps its new callback, and
        // a repeated result calls nothing.
        adCallBack = null;
        if (callback != null)
        {
            callback(result == "0");
        }
    }

    public AdLocation.AdLocState GetAdLocState()
    {
        // The State text must match Open or Close exactly, else Parse throws.
        return Enum.Parse<AdLocation.AdLocState>((string)SDKConfig["AdLocation"]["State"]);
    }
}
