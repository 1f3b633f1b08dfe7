using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using BelviNia.EvviTec.Pay;
using BelviNia.LANLANIA;
using UnityEngine;
using Xunit;

public class SdkTests : SceneTest
{
    /// <summary>
    /// The private instance field "pay" on TJSDKBase, read to get the started channel and written
    /// to swap in another one.
    /// </summary>
    static readonly FieldInfo ChannelField = typeof(TJSDKBase).GetField("pay", BindingFlags.NonPublic | BindingFlags.Instance);
    /// <summary>
    /// Seven identical keys, enough for every channel's Init in these tests.
    /// </summary>
    static readonly string[] Keys = Enumerable.Repeat("1", 7).ToArray();
    /// <summary>
    /// One shared log that every recorded Java call is appended to, so most assertions look only at
    /// its last entries or clear it first.
    /// </summary>
    static readonly List<string> Calls = AndroidJavaObject.Calls;

    /// <summary>
    /// Resolved against the process itself, where the native side records the last call it
    /// received.
    /// </summary>
    [DllImport("__Internal")]
    static extern IntPtr lastNativeCall();

    static string LastNativeCall()
    {
        // Copies the native ANSI text into a managed string before the next native call can
        // replace it.
        return Marshal.PtrToStringAnsi(lastNativeCall());
    }

    // The channel as TJSDKBase.Awake joins it when SDKData.ChannelId names it
    static void Join(PayBase channel)
    {
        // Init runs before the swap, so the calls Init makes reach the log ahead of any pay
        // through TJSDKBase.
        channel.Init(Keys);
        ChannelField.SetValue(TJSDKBase.Instance, channel);
    }

    [Fact]
    public void HuaweiStartsLoggedInAndPaysThroughTheJavaSide()
    {
        // The scene start leaves exactly two calls in order: init with the channel's seven
        // settings, then the login.
        Assert.Equal("""init("YOUR_HUAWEI_APP_ID", "示例商户", "YOUR_HUAWEI_CP_ID", "YOUR_HUAWEI_GAME_PUBLIC_KEY", "YOUR_HUAWEI_GAME_PRIVATE_KEY", "YOUR_HUAWEI_PAY_PUBLIC_KEY", "YOUR_HUAWEI_PAY_PRIVATE_KEY")""", Calls[0]);
        Assert.Equal("loginGame()", Calls[1]);
        bool? paid = null;
        // Queues a paid answer with request id "7" for the next pay, which arrives on a later
        // frame rather than inside the pay call.
        AndroidJavaObject.AnswerNextPayPaid("7");
        TJSDKBase.Instance.PayAndroid("2", "p", "d", r => paid = r);
        Assert.Equal("""pay("2", "p", "d")""", Calls.Last());
        // On the answer the channel drops the cached request id, then reports the pay to analytics
        // with an empty third argument.
        EngineHost.RunFrame(0.05f);
        Assert.Equal(new[] { """removeCacheRequestId("7")""", """onPay("2", "p", "")""" }, Calls.TakeLast(2));
        // A failure code sent after the answer must leave paid true, because the callback was
        // already used up.
        AndroidJavaObject.Send("1");
        Assert.True(paid);
    }

    [Theory]
    [InlineData(typeof(HuaweiPay), "1", false)]
    [InlineData(typeof(HuaweiPay), "-1", false)]
    [InlineData(typeof(CCPay), "0|7", true)]
    [InlineData(typeof(CCPay), "1", false)]
    [InlineData(typeof(CCPay), "-1", false)]
    public void EachResultCodeAnswersThePayOnce(Type type, string answer, bool paid)
    {
        Join((PayBase)Activator.CreateInstance(type));
        var results = new List<bool>();
        TJSDKBase.Instance.PayAndroid("2", "p", "d", results.Add);
        AndroidJavaObject.Send(answer);
        // The analytics pay report goes out only when the answer counts as paid.
        Assert.Equal(paid, Calls.Contains("""onPay("2", "p", "")"""));
        // A second result must find the callback cleared
        AndroidJavaObject.Send(paid ? "1" : "0|8");
        // A single entry proves the callback ran for the first answer and not for the second.
        Assert.Equal(new[] { paid }, results);
    }

    [Fact]
    public void OppoResultsComeBackThroughTheUnityCallbackProxy()
    {
        Join(new OppoPay());
        // Init registers the receiver object and method for results as well as the proxy the
        // answer later returns through.
        Assert.Equal(new[] { """setCallBack("TJSDK", "OnPayResult")""", "setUnityCallBack(UnityCallback)" }, Calls.TakeLast(2));
        bool? paid = null;
        AndroidJavaObject.AnswerNextPayPaid("7");
        TJSDKBase.Instance.PayAndroid("2", "p", "d", r => paid = r);
        EngineHost.RunFrame(0.05f);
        Assert.True(paid);
        Assert.Equal("""onPay("2", "p", "")""", Calls.Last());
    }

    [Theory]
    [InlineData(typeof(AnzhiPay), """pay(200, "p", "d")""", null, null, "onExitGame()")]
    [InlineData(typeof(BaiduPay), """pay(200, "p", "d")""", null, null, "onExitGame()")]
    [InlineData(typeof(BilibiliPay), """pay(200, "p", "d")""", "login()", null, null)]
    [InlineData(typeof(CCPay), """pay("2", "p", "d")""", null, null, "onExitGame()")]
    [InlineData(typeof(CoolpayPay), """pay("200", "p", "d")""", "login()", null, null)]
    [InlineData(typeof(DownjoyPay), """pay("2")""", null, null, null)]
    [InlineData(typeof(IapPay), """pay("2", "p", "d")""", null, null, null)]
    [InlineData(typeof(JinliPay), """pay("2", "p", "d")""", null, null, "onExitGame()")]
    [InlineData(typeof(M4399Pay), """pay("2", "p")""", null, null, null)]
    [InlineData(typeof(MeizuPay), """pay("2", "p", "d")""", null, null, null)]
    [InlineData(typeof(MiguPay), """pay(2, "2")""", null, null, "onExitGame()")]
    [InlineData(typeof(MzwPay), """pay("2", "p", "d")""", "login()", null, null)]
    [InlineData(typeof(NubiaPay), """pay("2", "p", "d")""", null, null, null)]
    [InlineData(typeof(OppoPay), """pay(200, "p", "d")""", null, null, "onExitGame()")]
    [InlineData(typeof(PapaPay), """pay("2.00", "p", "d")""", "login()", null, "onExitGame()")]
    [InlineData(typeof(QihooPay), """pay("200", "p", "d")""", "doSdkLogin()", "doSdkSwitchAccount()", "doSdkQuit()")]
    [InlineData(typeof(SamsungPay), """pay("200", "p")""", null, null, "onExitGame()")]
    [InlineData(typeof(SougouPay), """pay(2, "p", "d")""", null, null, "onExitGame()")]
    [InlineData(typeof(UCPay), """pay("2", "p", "d")""", "login()", null, "onExitGame()")]
    [InlineData(typeof(VivoPay), """pay("2.00", "p", "d")""", null, null, "onExitGame()")]
    [InlineData(typeof(X7Pay), """pay("2", "p", "d")""", null, null, null)]
    [InlineData(typeof(XiaomiPay), """pay(2)""", "login()", null, "onExitGame()")]
    [InlineData(typeof(YYBPay), """pay("20", "p", "d")""", "login_guest()", "doSdkSwitchAccount()", null)]
    [InlineData(typeof(ZhuoyiOldPay), """pay("2", "p", "d")""", null, null, "onExitGame()")]
    [InlineData(typeof(ZhuoyiPay), """pay("200", "p", "d")""", null, null, null)]
    public void EachChannelPaysInItsOwnFormAndLogsInSwitchesAndExits(Type type, string pay, string login, string switchAccount, string exit)
    {
        // Init runs before the log is cleared, so only the calls made by the four actions below
        // are compared.
        var channel = (PayBase)Activator.CreateInstance(type);
        channel.Init(Keys);
        Calls.Clear();
        channel.Pay("2", "p", "d", r => { });
        channel.OnLoginGame();
        channel.OnSwitchAccount();
        channel.OnExitGame();
        // A null column means that action sends nothing, so it is dropped from the expected order.
        Assert.Equal(new[] { pay, login, switchAccount, exit }.Where(c => c != null), Calls);
        // Channels without an exit call to the Java side request the quit themselves.
        Assert.Equal(exit == null, EngineHost.QuitRequested);
    }

    [Fact]
    public void AmountsConvertExactlyOnAnyDeviceLocale()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // This culture uses a comma as the decimal separator, so a culture-bound parse of "4.99"
        // would give a different amount.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            foreach (PayBase channel in new PayBase[] { new AnzhiPay(), new YYBPay(), new ZhuoyiPay(), new VivoPay() })
            {
                channel.Init(Keys);
                channel.Pay("4.99", "p", "d", r => { });
            }
        }
        finally
        {
            // Restored in finally so a failed assertion cannot leave the culture changed for later
            // tests.
            CultureInfo.CurrentCulture = culture;
        }
        // Filtered to pay calls because Init also logs calls; the expected values are 4.99 as 499
        // units, 49 (times ten and cut off), "499" and the text unchanged.
        Assert.Equal(new[] { """pay(499, "p", "d")""", """pay("49", "p", "d")""", """pay("499", "p", "d")""", """pay("4.99", "p", "d")""" }, Calls.Where(c => c.StartsWith("pay(")));
    }

    [Theory]
    [InlineData("1元恢复10个垃圾桶", 0)]
    [InlineData("1元首充礼包", 3000)]
    [InlineData("1元首充礼包", 3000, true)]
    [InlineData("5000金币", 5000)]
    [InlineData("12000金币", 12000)]
    [InlineData("20000金币", 20000)]
    [InlineData("超值礼包", 3000)]
    [InlineData("特惠礼包", 7000)]
    [InlineData("钻石礼包", 12000)]
    [InlineData("月卡", 10000)]
    public void HuaweiRestoresEachProductItNames(string product, int coins, bool ownsNecklace = false)
    {
        if (ownsNecklace)
        {
            // Owning the pack's item beforehand must not change the coins the pack restores.
            Player.instance.GetCloth(13202);
        }
        // A restore message carries the product name and a request id, split on the pipes.
        AndroidJavaObject.Send("restore|" + product + "|9");
        EngineHost.RunFrame(0.05f);
        Assert.True(Global.HasRemoveAd);
        Assert.Contains("""removeCacheRequestId("9")""", Calls);
        // Each product's coins start from a fresh save, so the saved total equals the amount that
        // product grants.
        Assert.Equal(coins, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(coins > 0, GameObject.Find("AwardPanel") != null);
        Assert.Equal(product == "1元首充礼包", Player.instance.allClothes.Contains(13202));
        // Only the first-pack product hides the offer that sells it.
        Assert.Equal(product != "1元首充礼包", Find("FirstPack").activeSelf);
        Assert.Equal(product == "月卡" ? 1 : 0, PlayerPrefs.GetInt("HasPurchase"));
    }

    [Fact]
    public void IosNativeReadsTheConfigAndReachesTheNativeSide()
    {
        TJNativeiOS ios = new GameObject("iOS").AddComponent<TJNativeiOS>();
        // The component reads its config during the frame, so AppleID and DeveloperName are set
        // only after it runs.
        EngineHost.RunFrame(0.05f);
        Assert.Equal(1000000000, ios.AppleID);
        Assert.Equal("DeveloperName", ios.DeveloperName);
        ios.NativeShare("c", "u");
        // The native side records arguments without quotes, unlike the Java log.
        Assert.Equal("nativeShare(c, u)", LastNativeCall());
        ios.FeedBack();
        Assert.Equal("feedBack()", LastNativeCall());
        ios.MoreGame(ios.DeveloperName);
        Assert.Equal("moreGame(DeveloperName)", LastNativeCall());
        ios.ShowMessage("m");
        Assert.Equal("showMessage(m)", LastNativeCall());
    }

    [Fact]
    public void AnalyticsReachTheJavaSide()
    {
        TJSDKBase.Instance.AnalyzeEvent("e");
        TJSDKBase.Instance.AnalyzeEvent("e", "x");
        TJSDKBase.Instance.AnalyzePay("2", "p", "x");
        // A one-argument event is sent with an empty second argument.
        Assert.Equal(new[] { """onEvent("e", "")""", """onEvent("e", "x")""", """onPay("2", "p", "x")""" }, Calls.TakeLast(3));
    }

    [Fact]
    public void TheStartedChannelLogsInSwitchesAndQuitsThroughTJTools()
    {
        // Taken from the field rather than built, so this is the channel the scene start already
        // initialised.
        var huawei = (PayBase)ChannelField.GetValue(TJSDKBase.Instance);
        Calls.Clear();
        huawei.OnLoginGame();
        huawei.OnSwitchAccount();
        huawei.OnExitGame();
        // Three actions give two calls: exit adds none and instead requests the quit checked next.
        Assert.Equal(new[] { "loginGame()", "showfloat()" }, Calls);
        Assert.True(EngineHost.QuitRequested);
    }
}
