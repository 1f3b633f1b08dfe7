/*
 * Holds the game's fixed configuration as compile-time string constants: app display name, channel
 * id, share path, and keys, secrets and ids grouped by service prefix.
 */
namespace BelviNia.Data
{
/// <summary>
/// Being const, every value is copied into each calling assembly at compile time, so an edit here
/// takes effect there only after that assembly is rebuilt.
/// </summary>
public static class SDKData
{
    public const string AppName = "纽扣的游戏";

    public const string WeixinKey = "";

    public const string WeixinSecret = "";

    public const string QqKey = "";

    public const string QqSecret = "";

    public const string SinaKey = "";

    public const string SinaSecret = "";

    public const string TalkingDataKey = "YOUR_TALKINGDATA_KEY";

    public const string ReyunKey = "YOUR_REYUN_KEY";

    public const string UMENG_APPKEY = "YOUR_UMENG_APPKEY";

    public const string ChannelId = "huawei";

    public const string TjAppKey = "YOUR_APP_KEY";

    public const string MiniAdAppKey = "YOUR_MINIAD_APP_KEY";

    /// <summary>
    /// Stored as a string rather than a number, so any caller that needs the value 10 must parse it
    /// first.
    /// </summary>
    public const string AwakeTime = "10";

    public const string SharePath = "";

    public const string BuglyAppID = "YOUR_BUGLY_APP_ID";

    public const string GdtAppId = "YOUR_GDT_APP_ID";

    public const string GdtBannerKey = "YOUR_GDT_BANNER_KEY";

    public const string GdtNativeSplashKey = "YOUR_GDT_NATIVE_SPLASH_KEY";

    public const string GdtNativeInsertKey = "YOUR_GDT_NATIVE_INSERT_KEY";

    public const string DtseaSlotId = "YOUR_DTSEA_SLOT_ID";

    public const string HuaweiAppId = "YOUR_HUAWEI_APP_ID";

    public const string HuaweiMerchantName = "示例商户";

    public const string HuaweiCpId = "YOUR_HUAWEI_CP_ID";

    public const string HuaweiGamePublicKey = "YOUR_HUAWEI_GAME_PUBLIC_KEY";

    public const string HuaweiGamePrivKey = "YOUR_HUAWEI_GAME_PRIVATE_KEY";

    public const string HuaweiPayPubKey = "YOUR_HUAWEI_PAY_PUBLIC_KEY";

    public const string HuaweiPayPrivKey = "YOUR_HUAWEI_PAY_PRIVATE_KEY";
}
}
