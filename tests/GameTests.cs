/*
 * Tests the game's scene with xUnit. Each test starts play with Tap or StartPlaying, or drives a
 * static service directly. It then changes globals such as Global.Score, clicks named objects
 * through EngineHost and moves time on with Wait or RunFrame. Results are checked on the found
 * objects, on PlayerPrefs and on the calls recorded by AndroidJavaObject. The helpers read the
 * three reward slots, the "Geted" marks and the saved material counts. Payments in these tests
 * succeed only after AndroidJavaObject.AnswerNextPayPaid has been called; without it a pay call
 * leaves ads and bins unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest
{
    /// <summary>
    /// Expected toast text once the restored purchase in
    /// AScoreInTheBandMovesTheSliderAndGrantsTheReachedMaterial has been applied.
    /// </summary>
    const string Unlocked = "恭喜玩家解锁新的道具，任意消费可享受vip特权，体验无广告纯净版。";

    /// <summary>
    /// Reads the Text child named child under the reward slot object "stuff1" to "stuff3".
    /// </summary>
    static Text SlotText(int slot, string child)
    {
        return PanelLogic.FindChild<Text>(Find("stuff" + slot), child);
    }

    /// <summary>
    /// Returns the texts of one child name across slots 1, 2 and 3, in slot order, so arrays
    /// compare directly with the expected thresholds or names.
    /// </summary>
    static string[] Slots(string child)
    {
        return new[] { 1, 2, 3 }.Select(i => SlotText(i, child).text).ToArray();
    }

    /// <summary>
    /// A reward counts as taken when its "Geted" child is active itself; the parent's state is not
    /// considered.
    /// </summary>
    static bool Geted(int slot)
    {
        return PanelLogic.FindChild(Find("Reward" + slot), "Geted").activeSelf;
    }

    /// <summary>
    /// Parses the "ownedMaterial" PlayerPrefs string as JSON through Serialization&lt;int, int&gt;,
    /// giving material id to count.
    /// </summary>
    static Dictionary<int, int> SavedMaterials()
    {
        return JsonUtility.FromJson<Serialization<int, int>>(PlayerPrefs.GetString("ownedMaterial")).ToDictionary();
    }

    static bool Shown(string name)
    {
        return Find(name).activeInHierarchy;
    }

    [Fact]
    public void StartOpensThePanelAndATapLoadsTheBoardAndBuildsTheRewards()
    {
        Assert.True(GamePanel.instance != null);
        // Before the first tap time is frozen at scale 0, and Click on "back" returns false.
        Assert.Equal(0, Time.timeScale);
        Assert.False(EngineHost.Click("back"));
        Assert.Equal("", SlotText(1, "stuffScore").text);
        Tap();
        Assert.Equal(1, Time.timeScale);
        // The tap removes "StartGame" and loads the first band, whose thresholds are 50, 100 and
        // 150.
        Assert.True(Find("StartGame") == null);
        Assert.Equal(new[] { "50", "100", "150" }, Slots("stuffScore"));
        Assert.All(Slots("stuffName"), n => Assert.NotEqual("", n));
        // Right after the tap "back" still returns false; it returns true only after 1.2 s, once
        // the panel's CanvasGroup alpha has reached 1.
        Assert.False(EngineHost.Click("back"));
        EngineHost.Wait(1.2f);
        Assert.Equal(1, Find("GamePanel").GetComponent<CanvasGroup>().alpha);
        // Worked value: 250 × 50 / 150 − 125 ≈ −41.67, so the first reward sits at 50 of the top
        // threshold 150 along a 250-wide span that starts at −125.
        Assert.Equal(250f * 50 / 150 - 125, ((RectTransform)Find("Reward1").transform).anchoredPosition.x, 2);
        Assert.True(OverInfoForm.instance == null);
        Assert.True(EngineHost.Click("back"));
    }

    [Fact]
    public void AScoreInTheBandMovesTheSliderAndGrantsTheReachedMaterial()
    {
        StartPlaying();
        // Material ids are the slot's index plus 100.
        int id = GamePanel.instance.indexes[0] + 100;
        // The asserts below expect this restore to have added 10 to materials 101 and 102, on top
        // of any reward.
        AndroidJavaObject.Send("restore|超值礼包|9");
        Global.Score = 60;
        EngineHost.Wait(0.5f);
        // Worked value: a score of 60 against the top threshold 150 gives 60 / 150 = 0.4.
        Assert.Equal(0.4f, Find("ScoreSlider").GetComponent<Slider>().value, 3);
        Assert.True(Geted(1));
        Assert.False(Geted(2));
        // When the reached material is 101 or 102, the saved count includes the restore's 10; for
        // 100 it is only the slot's count.
        Assert.Equal(int.Parse(SlotText(1, "Text").text) + (id == 100 ? 0 : 10), SavedMaterials()[id]);
        // Checks whichever of 101 and 102 is not the reached material, so it holds exactly the
        // restore's 10.
        Assert.Equal(10, SavedMaterials()[id == 101 ? 102 : 101]);
        Assert.Same(Find("stuff1").GetComponent<Image>().sprite, StuffTip.instance.Stuff1.sprite);
        Assert.Equal(Unlocked, TagText.instance.Info.text);
    }

    [Fact]
    public void EachThresholdIsGrantedOnceOnePerChangeAndTheSaveIsReadOnTheNextStart()
    {
        StartPlaying();
        // Two changes in the same frame, both past 50, must save only one material.
        Global.Score = 60;
        Global.Score = 70;
        EngineHost.Wait(0.5f);
        Assert.Single(SavedMaterials());
        // 150 passes both remaining thresholds, but one change grants only the next one (reward
        // 2). Setting the same 150 again grants reward 3.
        Global.Score = 150;
        EngineHost.Wait(0.5f);
        Assert.True(Geted(2));
        Assert.False(Geted(3));
        Global.Score = 150;
        EngineHost.Wait(0.5f);
        Assert.True(Geted(3));
        Dictionary<int, int> saved = SavedMaterials();
        Assert.Equal(3, saved.Count);
        StuffTip.instance.StuffTipHide();
        Assert.False(StuffTip.instance.ThreeTip.activeSelf);

        // Rebuilding the scene and running one frame must load ownedMaterial back from the save
        // written above.
        Scene.Build();
        EngineHost.RunFrame(0.05f);
        Assert.Equal(saved, GamePanel.instance.ownedMaterial);
    }

    [Fact]
    public void LeavingTheBandRebuildsTheRewardsForTheNewBandAndTheFallbackBand()
    {
        StartPlaying();
        Global.Score = 500;
        EngineHost.Wait(1.5f);
        // Each change is followed by 1.5 s so the rebuild of the rewards can finish. 500 lies past
        // the first band and gives 530, 670 and 800.
        Assert.Equal(new[] { "530", "670", "800" }, Slots("stuffScore"));
        Global.Score = 4500;
        EngineHost.Wait(1.5f);
        Assert.Equal(new[] { "4300", "4600", "4900" }, Slots("stuffScore"));
        // After the rebuild the third reward's scale must be back at 1.
        Assert.Equal(Vector3.one.x, Find("Reward3").transform.localScale.x);
        Global.Score = 4000;
        EngineHost.Wait(1.5f);
        // 4000 gives the band 3400 to 4000, although it is below 4300, the start of the band
        // chosen at 4500.
        Assert.Equal(new[] { "3400", "3700", "4000" }, Slots("stuffScore"));
        Global.Score = 100;
        EngineHost.Wait(1.5f);
        // Back at 100 the first band returns with reward 2 shown as taken and reward 3 not, so
        // taken thresholds are restored with the band.
        Assert.Equal(new[] { "50", "100", "150" }, Slots("stuffScore"));
        Assert.True(Geted(2));
        Assert.False(Geted(3));
    }

    [Fact]
    public void RewardCountsStayWithinTheBandsBaseAndChangeAndAtLeastOne()
    {
        StartPlaying();
        // GetRandomCount is private, so it is reached through reflection on the live GamePanel.
        MethodInfo count = typeof(GamePanel).GetMethod("GetRandomCount", BindingFlags.Instance | BindingFlags.NonPublic);
        var counts = new HashSet<int>();
        for (int i = 0; i < 100; i++)
        {
            counts.Add((int)count.Invoke(GamePanel.instance, new object[] { new GameScoreInfo { MCountBase = 3, MCountChange = 2 } }));
        }
        // Base 3 and change 2 must give exactly 3 and 4 over 100 draws, that is base up to base +
        // change − 1.
        Assert.Equal(new HashSet<int> { 3, 4 }, counts);
        // Base −4 and change 1 falls below 1 and must come back as 1.
        Assert.Equal(1, count.Invoke(GamePanel.instance, new object[] { new GameScoreInfo { MCountBase = -4, MCountChange = 1 } }));
    }

    [Fact]
    public void ARewardSlotShowsItsThresholdHintExceptWhileGuiding()
    {
        StartPlaying();
        // Slot 2's hint names its threshold, 100.
        EngineHost.Click("stuff2");
        Assert.True(Shown("StuffTip"));
        Assert.Equal("达到100积分即可获得以上奖励哦！分数越高奖励越多！", Find("StuffTipInfo").GetComponent<Text>().text);
        EngineHost.Click("StuffTipYesBtn");
        Assert.False(Shown("StuffTip"));
        // With guiding set, the same click must leave the hint hidden.
        Player.instance.guiding = true;
        EngineHost.Click("stuff2");
        Assert.False(Shown("StuffTip"));
    }

    [Fact]
    public void TheOutfitIsGrantedOnlyPast5000AndThenItsButtonHides()
    {
        StartPlaying();
        // Before a score past 5000 the click only shows the requirement and grants no outfit item.
        EngineHost.Click("GetCloth");
        Assert.Equal("最高分达到5000分可以领取", Find("GetClothInfo").GetComponent<Text>().text);
        Assert.DoesNotContain(10301, Player.instance.allClothes);
        EngineHost.Click("CloseClothPanelRoot");
        Assert.False(Shown("ClothPanelRoot"));
        // At 5001 the click grants 10301 and keeps the player's existing items (10303 to 10305)
        // after it. It then hides the "GetCloth" button.
        Global.Score = 5001;
        EngineHost.Click("GetCloth");
        Assert.Equal("恭喜获得了女皇套装", Find("GetClothInfo").GetComponent<Text>().text);
        Assert.Equal(new[] { 10301, 10303, 10304, 10305 }, Player.instance.allClothes);
        Assert.True(Shown("ClothPanelRoot"));
        Assert.False(Shown("GetCloth"));
    }

    [Fact]
    public void BackOpensTheConfirmDialogWhoseButtonsCloseSettleOrLeave()
    {
        StartPlaying();
        EngineHost.Click("back");
        Assert.True(Shown("Dialog"));
        // CloseBtn only hides the dialog; NoBtn opens the settlement panel with the plans hidden;
        // YesBtn returns to the main panel, whose GamePanel is gone 1.2 s later.
        EngineHost.Click("CloseBtn");
        Assert.False(Shown("Dialog"));
        EngineHost.Click("back");
        EngineHost.Click("NoBtn");
        Assert.True(Find("SettlementPanel") != null);
        Assert.False(Shown("Plan"));
        EngineHost.Click("back");
        EngineHost.Click("YesBtn");
        Assert.True(Find("MainPanel") != null);
        EngineHost.Wait(1.2f);
        Assert.True(GamePanel.instance == null);
        // Each "back" click logs "back", NoBtn logs "back_over" and YesBtn logs "back_save". The
        // order is back, back, back_over, back, back_save. The raw interpolated strings need C# 11
        // or later.
        Assert.Equal(new[] { "back", "back", "back_over", "back", "back_save" }.Select(e => $"""onEvent("{e}", "")"""),
            AndroidJavaObject.Calls.Where(c => c.StartsWith("onEvent(\"back")));
    }

    [Fact]
    public void FromTheFourthBackTheGameSavesAndLeavesAtOnce()
    {
        // With three backs already counted, the fourth skips the dialog, logs back_save and
        // leaves. It also stores newGame as 0.
        PlayerPrefs.SetInt("FirstBack", 3);
        StartPlaying();
        EngineHost.Click("back");
        Assert.False(Shown("Dialog"));
        Assert.Contains("""onEvent("back_save", "")""", AndroidJavaObject.Calls);
        EngineHost.Wait(1.2f);
        Assert.True(GamePanel.instance == null);
        Assert.Equal(0, PlayerPrefs.GetInt("newGame"));
    }

    [Fact]
    public void RemovingAdsPaysThroughTheChannelAndOnlyAPaidResultRemovesThem()
    {
        StartPlaying();
        EngineHost.Click("RomoteAdButton");
        Assert.True(Shown("RemoteAdDialog"));
        // No paid answer is queued, so this payment is not completed: the dialog closes but ads
        // stay and the button stays shown.
        EngineHost.Click("RemoveAdYesBtn");
        Assert.Equal("""pay("2", "去广告", "从此游戏没有广告")""", AndroidJavaObject.Calls.Last());
        EngineHost.RunFrame(0.05f);
        Assert.False(Shown("RemoteAdDialog"));
        Assert.False(Global.HasRemoveAd);
        Assert.True(Shown("RomoteAdButton"));

        EngineHost.Click("RomoteAdButton");
        EngineHost.Click("RemoveAdNoBtn");
        Assert.False(Shown("RemoteAdDialog"));
        EngineHost.Click("RomoteAdButton");
        // Queues a paid result for the next pay call only, so the YesBtn click below succeeds.
        AndroidJavaObject.AnswerNextPayPaid("order-1");
        EngineHost.Click("RemoveAdYesBtn");
        EngineHost.RunFrame(0.05f);
        Assert.True(Global.HasRemoveAd && Player.instance.NoAD);
        // Only the last three calls are searched, so closeBanner must come from this payment.
        Assert.Contains("closeBanner()", AndroidJavaObject.Calls.TakeLast(3));
        Assert.False(Shown("RomoteAdButton"));
        Assert.False(Shown("RemoteAdDialog"));
    }

    [Fact]
    public void TheRemoveAdsDialogStaysShutWhileGuiding()
    {
        StartPlaying();
        Player.instance.guiding = true;
        EngineHost.Click("RomoteAdButton");
        Assert.False(Shown("RemoteAdDialog"));
    }

    [Fact]
    public void TheGuideTipShowsAndCloses()
    {
        StartPlaying();
        GamePanel.instance.SetGuide();
        Assert.True(Shown("GuideTip"));
        EngineHost.Click("CloseGuideTipBtn");
        Assert.False(Shown("GuideTip"));
    }

    [Fact]
    public void AMaterialTipShowsWhatIsMissingOrCompleteAndGoesAfterThreeSeconds()
    {
        StartPlaying();
        GamePanel.instance.ShowTips("101", 3, 0);
        GamePanel.instance.ShowTips("102", 0, 2);
        // Only the active tip objects are collected, in hierarchy order, so tips[0] is material
        // 101 and tips[1] is 102.
        GameObject[] tips = Find("Tips").GetComponentsInChildren<Animator>(false).Select(a => a.gameObject).ToArray();
        Assert.Equal(2, tips.Length);
        Assert.Equal("还差3个丝线哦！", PanelLogic.FindChild<Text>(tips[0], "Text").text);
        Assert.Equal("纽扣材料收集全了~", PanelLogic.FindChild<Text>(tips[1], "Text").text);
        Assert.Equal("星光长裙", PanelLogic.FindChild<Text>(tips[0], "Text (1)").text);
        Assert.NotNull(PanelLogic.FindChild<UGUISprite>(tips[0], "Image").sprite);
        // Only index 2 is set, by the complete material 102, the index being the id minus 100.
        Assert.Equal(new[] { false, false, true }, GamePanel.instance.finishCollect);
        Assert.False(Shown("Tip"));
        // By 2.6 s the tip's text is hidden; by 3.1 s both tips are destroyed.
        EngineHost.Wait(2.6f);
        Assert.False(PanelLogic.FindChild(tips[0], "Text").activeSelf);
        EngineHost.Wait(0.5f);
        Assert.True(tips[0] == null && tips[1] == null);
    }

    [Fact]
    public void LeavingThePanelSavesAndUnsubscribesAndResetRebuildsTheRewards()
    {
        StartPlaying();
        // Reset reads the saved indexes 4, 5 and 6 and names the slots after them.
        PlayerPrefs.SetString("LasetIndexes", "4;5;6");
        GamePanel.instance.Reset();
        Assert.Equal(new[] { "蕾丝", "缎带", "亮片" }, Slots("stuffName"));
        Global.Score = 60;
        // Marks one cell so the saved grid can be checked.
        Grid.cells[3, 4] = 2;
        EngineHost.Wait(0.5f);
        Slider slider = Find("ScoreSlider").GetComponent<Slider>();
        float value = slider.value;
        GamePanel.instance.HideSelf();
        Assert.Equal(60, PlayerPrefs.GetInt("Score"));
        // The saved grid is row by row with 7 columns, so cell [3, 4] is entry 3 × 7 + 4 = 25.
        Assert.Equal("2", PlayerPrefs.GetString("Grid").Split(',')[3 * 7 + 4]);
        Assert.Equal(0, PlayerPrefs.GetInt("newGame"));
        Assert.Equal(LevelPanel.level, PlayerPrefs.GetInt("gameLevel"));
        // After HideSelf a score change and a frame must leave the slider as it was, since the
        // panel no longer listens.
        Global.Score = 120;
        EngineHost.RunFrame(0.3f);
        Assert.Equal(value, slider.value);
        Assert.True(GamePanel.instance == null);
    }

    [Fact]
    public void TheBinClearsPlanZeroWhileItHasBins()
    {
        StartPlaying();
        Plan plan = Plan.Plans[0];
        int blocks = plan.node.GetLength(0);
        // Marks the first block as empty so the bin's refill of plan 0 is visible.
        plan.blocks[0].blockType = -1;
        EngineHost.Click("GetBin");
        Assert.NotEqual(-1, plan.blocks[0].blockType);
        Assert.Equal(2, RubbishBin.BinCount);
        // One Effect per block of plan 0 (the first dimension of its node) must be active under
        // the canvas.
        Assert.Equal(blocks, Find("UICanvas").GetComponentsInChildren<Effect>(false).Length);
        Assert.Equal("bomb", Find("SoundManager").GetComponent<SoundManager>().AS.clip.name);
        // The label is refreshed one frame later.
        EngineHost.RunFrame(0.05f);
        Assert.Equal("剩余：2个", Find("Number").GetComponent<Text>().text);
    }

    [Fact]
    public void WithNoBinsAdsGiveThreeTwoAndOneThenTheBinIsPaidFor()
    {
        StartPlaying();
        RubbishBin.BinCount = 0;
        var label = new List<string>();
        for (int i = 0; i < 3; i++)
        {
            // Each round runs a frame so the label shows the current ad offer, clicks, runs a
            // frame for the reward, then empties the bins again. The offers are 3, then 2, then 1.
            EngineHost.RunFrame(0.05f);
            label.Add(Find("Number").GetComponent<Text>().text);
            EngineHost.Click("GetBin");
            EngineHost.RunFrame(0.05f);
            label.Add(RubbishBin.BinCount.ToString());
            RubbishBin.BinCount = 0;
        }
        Assert.Equal(new[] { "看广告恢复3个", "3", "看广告恢复2个", "2", "看广告恢复1个", "1" }, label);
        // Exactly three rewarded-ad calls are made, one per round.
        Assert.Equal(3, AndroidJavaObject.Calls.Count(c => c == "showIncent()"));
        EngineHost.RunFrame(0.05f);
        Assert.Equal("1元恢复10个", Find("Number").GetComponent<Text>().text);
        // With the ad offers used up, a click with no paid answer queued leaves the bins at 0.
        EngineHost.Click("GetBin");
        EngineHost.RunFrame(0.05f);
        Assert.Equal(0, RubbishBin.BinCount);
        AndroidJavaObject.AnswerNextPayPaid("order-2");
        EngineHost.Click("GetBin");
        Assert.Equal("""pay("1", "1元恢复10个垃圾桶", "1元恢复10个垃圾桶")""", AndroidJavaObject.Calls.Last());
        EngineHost.RunFrame(0.05f);
        Assert.Equal(10, RubbishBin.BinCount);
        // A paid refill of 10 bins also turns on ad removal.
        Assert.True(Global.HasRemoveAd && Player.instance.NoAD);
    }

    [Fact]
    public void AnUnwatchedAdToastsAndWithAdsClosedOrRemovedTheBinIsPaidFor()
    {
        StartPlaying();
        RubbishBin.BinCount = 0;
        EngineHost.Click("GetBin");
        // Result "1" from the SDK object means no ad was watched, so a toast is shown and no bins
        // are added.
        GameObject.Find("TJSDK").SendMessage("OnAdResult", "1");
        Assert.Equal("暂无广告可观看\r\n请稍候尝试", TagText.instance.Info.text);
        EngineHost.RunFrame(0.05f);
        Assert.Equal(0, RubbishBin.BinCount);

        // With the ad location closed in the SDK config, the label and the click switch to the
        // payment.
        TJSDKBase.Instance.SDKConfig["AdLocation"]["State"] = "Close";
        EngineHost.RunFrame(0.05f);
        Assert.Equal("1元恢复10个", Find("Number").GetComponent<Text>().text);
        EngineHost.Click("GetBin");
        Assert.StartsWith("pay(\"1\",", AndroidJavaObject.Calls.Last());
        TJSDKBase.Instance.SDKConfig["AdLocation"]["State"] = "Open";
        // With ads reopened but removed, the click still goes to payment.
        Global.HasRemoveAd = true;
        EngineHost.Click("GetBin");
        Assert.StartsWith("pay(\"1\",", AndroidJavaObject.Calls.Last());
    }

    [Fact]
    public void TheBoardsShowTheCountedScoreTheBestScoreAndTheStars()
    {
        StartPlaying();
        Global.Star = 7;
        Global.Score = 100;
        EngineHost.Wait(0.4f);
        // After 0.4 s the shown score is still counting up, between 1 and 99. After 0.9 s it shows
        // the full 100.
        int shown = int.Parse(Find("ScoreShow").GetComponent<Text>().text);
        Assert.InRange(shown, 1, 99);
        EngineHost.Wait(0.5f);
        Assert.Equal("100", Find("ScoreShow").GetComponent<Text>().text);
        // A lower score must leave Best at the earlier 100.
        Global.Score = 20;
        EngineHost.RunFrame(0.05f);
        Assert.Equal("100", Find("Best").GetComponent<Text>().text);
        Assert.Equal("7", Find("Stars").GetComponent<Text>().text);
    }

    [Fact]
    public void AScoreTagRisesThenSinksFadesAndIsDestroyed()
    {
        Tap();
        ScoreTag.Create(new Vector3(10, 20, 0), "+30");
        Text tag = Find("UICanvas").GetComponentsInChildren<ScoreTag>(false).Single().Info;
        Assert.Equal("+30", tag.text);
        EngineHost.Wait(0.45f);
        // Created at y 20, the tag must stand between 105 and 120 after 0.45 s.
        Assert.InRange(tag.transform.position.y, 105, 120);
        EngineHost.Wait(0.25f);
        // By 0.7 s it is sinking below 120 and fading.
        Assert.True(tag.transform.position.y < 120 && tag.color.a < 1);
        EngineHost.Wait(0.2f);
        // By 0.9 s it is destroyed.
        Assert.True(tag == null);
    }

    [Fact]
    public void AToastIsOneAtATimeIgnoresItsOwnTextAndRestartsForANewOne()
    {
        Tap();
        TagText.Create().Set("a");
        EngineHost.Wait(0.45f);
        float alpha = TagText.instance.Info.color.a;
        // Mid-fade after 0.45 s the alpha lies between 0.3 and 0.7.
        Assert.InRange(alpha, 0.3f, 0.7f);
        Assert.Same(TagText.instance, TagText.Create());
        TagText.Create().Set("a");
        // Create hands back the live toast, and setting the same text leaves its fade untouched.
        Assert.Equal(alpha, TagText.instance.Info.color.a);
        TagText.Create().Set("b");
        // New text restarts the fade from alpha 0 on the same single toast, which is gone 1.9 s
        // later.
        Assert.Equal(0, TagText.instance.Info.color.a);
        Assert.Single(Find("UICanvas").GetComponentsInChildren<TagText>(false));
        EngineHost.Wait(1.9f);
        Assert.True(TagText.instance == null);
    }

    [Fact]
    public void SharingWritesTheRankAndSavesA640x1136Png()
    {
        StartPlaying();
        Global.Score = 1500;
        Global.Rate = 12;
        EngineHost.Click("Share");
        // The beaten percentage comes from the score's rank curve; it does not come from
        // Global.Rate, which shows as "12%".
        Assert.Equal("击败了全国35%的人", Find("beatNum").GetComponent<Text>().text);
        Assert.Equal("1500", Find("ShareScore").GetComponent<Text>().text);
        Assert.Equal("12%", Find("SharePecent").GetComponent<Text>().text);
        Assert.NotEqual("", Find("ShareSlogan").GetComponent<Text>().text);
        byte[] png = File.ReadAllBytes(Global.ShareImageName);
        Assert.StartsWith(Application.persistentDataPath + "/ShareTexture.", Global.ShareImageName);
        // Compares the first four bytes and bytes 16 to 23 of the saved file with fixed expected
        // values.
        Assert.Equal(new byte[] { 137, 80, 78, 71, 0, 0, 2, 128, 0, 0, 4, 112 }, png.Take(4).Concat(png.Skip(16).Take(8)));
        Assert.Equal(640, Find("ShareImage").GetComponent<Image>().sprite.rect.width);
    }

    [Theory]
    [InlineData(5, 1)]
    [InlineData(50, 5)]
    [InlineData(2000, 44)]
    [InlineData(5000, 70)]
    [InlineData(15000, 91)]
    [InlineData(25000, 98)]
    [InlineData(40000, 99)]
    public void TheRankRateFollowsItsCurveWithinOneTo99(int score, int rate)
    {
        // The rank rate stays between 1 and 99: 5 gives 1 and 40000 gives 99.
        Global.Score = score;
        Assert.Equal(rate, ShareTextureControl.GetRankRate());
    }

    [Fact]
    public void TheUnixTimestampCountsSecondsAndOverflowsPast2038()
    {
        // One billion seconds after the Unix epoch gives 1000000000.
        Assert.Equal(1000000000, ShareTextureControl.DateTimeToUnixTimestamp(new DateTime(2001, 9, 9, 1, 46, 40, DateTimeKind.Utc)));
        // This moment is 2^31 seconds after the epoch, one past int.MaxValue, so the conversion
        // must throw OverflowException.
        Assert.Throws<OverflowException>(() => ShareTextureControl.DateTimeToUnixTimestamp(new DateTime(2038, 1, 19, 3, 14, 8, DateTimeKind.Utc)));
    }

    [Fact]
    public void ASoundSetsItsClipAndPlaysOnlyWithSoundOn()
    {
        // In these asserts SoundOpen 1 sets the clip without playing it and 0 plays it, so 0 is
        // the value with sound on.
        Player.instance.SoundOpen = 1;
        SoundManager.Play(SoundManager.SoundType.photo);
        AudioSource source = Find("SoundManager").GetComponent<SoundManager>().AS;
        Assert.Equal("photo", source.clip.name);
        Assert.False(source.isPlaying);
        Player.instance.SoundOpen = 0;
        SoundManager.Play(SoundManager.SoundType.award);
        Assert.Equal("award", source.clip.name);
        Assert.True(source.isPlaying && !source.loop);
    }

    [Fact]
    public void TheMusicFadesOutBeforeItSwitchesAndARepeatIsIgnored()
    {
        Tap();
        AudioSource bg = Find("SoundManager").GetComponent<SoundManager>().BG;
        SoundManager.ChangeBGSound(SoundManager.BGType.inBG);
        Assert.Equal("bgIn", bg.clip.name);
        // Background music loops at volume 0.2.
        Assert.True(bg.loop && bg.isPlaying && bg.volume == 0.2f);
        SoundManager.ChangeBGSound(SoundManager.BGType.outBG);
        // A switch first fades the old clip: at 0.15 s it is still bgIn and quieter, and by 0.35 s
        // it is bgOut.
        EngineHost.Wait(0.15f);
        Assert.Equal("bgIn", bg.clip.name);
        Assert.True(bg.volume < 0.2f);
        EngineHost.Wait(0.2f);
        Assert.Equal("bgOut", bg.clip.name);
        // With the clip cleared, asking again for the current outBG must change nothing.
        bg.clip = null;
        SoundManager.ChangeBGSound(SoundManager.BGType.outBG);
        Assert.Null(bg.clip);
        // No assert follows, so switching to none only has to return without throwing.
        SoundManager.ChangeBGSound(SoundManager.BGType.none);
    }

    [Fact]
    public void FireworksRenderToTheRawImageAndPlayOnce0Point3ScaledSecondsPassed()
    {
        Camera camera = GameObject.Find("ParticleCamera").GetComponent<Camera>();
        Assert.Same(camera.targetTexture, Find("Fireworks").GetComponent<RawImage>().texture);
        Assert.Equal(Screen.width, camera.targetTexture.width);
        // Before the tap time scale is 0, so a second of waiting leaves the fireworks stopped.
        EngineHost.Wait(1);
        Assert.False(Find("Firework01").GetComponent<ParticleSystem>().isPlaying);
        Tap();
        // After the tap, 0.35 s is enough to pass the 0.3 scaled seconds and start all four.
        EngineHost.Wait(0.35f);
        Assert.All(new[] { 1, 2, 3, 4 }, i => Assert.True(Find("Firework0" + i).GetComponent<ParticleSystem>().isPlaying));
    }

    [Fact]
    public void WithNoFittingPieceTheOverFormFadesInAndCloseRefreshesPlansAndDestroysIt()
    {
        StartPlaying();
        // Filling all 7 × 7 cells leaves no place for any piece, so CheckOver opens the over form
        // on the canvas.
        for (int x = 0; x < 7; x++)
        {
            for (int y = 0; y < 7; y++)
            {
                Grid.cells[x, y] = 1;
            }
        }
        Plan.CheckOver();
        OverInfoForm form = OverInfoForm.instance;
        Assert.Same(Find("UICanvas").transform, form.transform.parent);
        // The form fades in: half visible at 0.6 s and fully visible at 1.3 s.
        EngineHost.Wait(0.6f);
        Assert.InRange(form.image.color.a, 0.3f, 0.7f);
        EngineHost.Wait(0.7f);
        Assert.Equal(1, form.image.color.a);
        int[][,] before = Plan.Plans.Select(p => p.node).ToArray();
        // Nodes are cleared so the asserts after OverClose show that it rebuilt every plan.
        Plan.Plans.ForEach(p => p.node = null);
        EngineHost.Click("OverClose");
        Assert.All(Plan.Plans, p => Assert.NotNull(p.node));
        EngineHost.Wait(1.3f);
        // The form is destroyed 1.3 s after closing.
        Assert.True(OverInfoForm.instance == null);
    }
}
