/*
 * Runs the in-game panel's score-band reward row. When the score leaves the current band,
 * ChangeStuffByScore picks three materials and three score thresholds from a template row (or a
 * computed fallback band), lays out three reward slots along a slider and records the thresholds
 * not yet reached. Score changes inside the band advance the slider, and CheckStuffs awards at
 * most one reached reward per change, adding it to ownedMaterial, which is saved in PlayerPrefs.
 * OnInit finds children and binds buttons, OnOpen subscribes OnScoreChanged to Global.scoreChange,
 * and OnClose unsubscribes and saves. OnScoreChanged does nothing until ChangeStuffByScore has run
 * once, through AfterLoadAll or Reset. ShowTips clones a hidden tip template, and a coroutine
 * destroys each clone about three seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using BelviNia.EvviTec;

/// <summary>
/// The static instance is assigned in OnInit, so it refers to the most recently initialized panel.
/// </summary>
public class GamePanel : PanelLogic
{
    /* 单例 */
    public static GamePanel instance;
    /* 三种材料图片 */
    public Sprite[] stuffSp;
    /* 三种材料有边框图片 */
    public Sprite[] stuffBorderSp;
    //三种材料坐标
    public Vector3[] stuffTf;

    /// <summary>
    /// Maps material ID (slot index plus 100) to the accumulated count. It is loaded in OnInit and
    /// rewritten as JSON each time CheckStuffs awards a reward.
    /// </summary>
    public Dictionary<int, int> ownedMaterial;

    /* 三种材料的索引 */
    public int[] indexes;
    /* 三种材料的数量 */
    public int[] stuffCount;
    /* 三种材料是否收集完成 */
    public bool[] finishCollect;
    /* 提示集合 */
    public GameObject Tips;
    /* 左侧材料提示 */
    public GameObject Tip;
    /* 左侧材料提示文字 */
    public Text tipText;
    /* 左侧材料提示文字 */
    public Text StuffTipInfo;

    /* 超级食物图片 */
    public Sprite superStuffSp;
    /* 超级食物坐标 */
    public Vector3 superStuffTf;
    /* 超级食物图片数量 */
    public int superStuffCount;

    //底部材料
    private GameObject stuff;
    // 道具相关
    private GameObject superStuff;
    /* 弹框 */
    private GameObject dialog;
    [Space(10)]
    /* 管理类 */
    private Global global;
    /* 企划 */
    private GameObject plan;

    /// <summary>
    /// Popup whose text MsgBox fills with a slot's threshold score.
    /// </summary>
    private GameObject stuffTip;

    //衣服展示界面
    private GameObject clothPanelRoot;

    //领取衣服
    private Button GetCloth;
    //点朕关闭
    private Button CloseClothPanelRoot;
    //获得系统的繁忙信息
    private Text getClothInfo;

    //提示去广告
    private GameObject mRemoteAdDialog;
    /// <summary>
    /// Hidden for good once RomoteAdPayCallBack reports a successful purchase.
    /// </summary>
    private GameObject mRomoteAdButton;
    private Button mRemoteAdYesBtn;
    private Button mRemoteAdNoBtn;

    /// <summary>
    /// Shown by SetGuide and hidden by the CloseGuideTipBtn button.
    /// </summary>
    private GameObject guideTip;

    /// <summary>
    /// Holds progress through the current band as a 0 to 1 fraction, tweened by SetSliderTarget.
    /// </summary>
    private Slider scoreSlider;

    #region 下滑刷新
    /// <summary>
    /// Set true when a reward animation finishes and reset to false when the band changes.
    /// </summary>
    private bool CheckStuffs_HasExce = false;
    #endregion

    #region 是否展示过广告
    /// <summary>
    /// Set true when the third reward of a sequence is shown; while false, leaving a band above
    /// score 150 can show the promotional message.
    /// </summary>
    private bool HasShowAd = false;
    #endregion
    public GamePanel() : base("GamePanel")
    {
    }
    #region 是否进行道具操作后显示的材料
    /// <summary>
    /// Counts rewards awarded since the last band change. OnScoreChanged resets it to 0,
    /// CheckStuffs increments it, and the animation callback wraps it from 4 back to 1 to choose
    /// which StuffTip sprite slot to fill.
    /// </summary>
    private int index = 0;
    #endregion

    #region 最后一个图标
    /// <summary>
    /// Captured only while Global.Score is at most 150 during ChangeStuffByScore.
    /// </summary>
    private Image lastImage1;
    private Image lastImage2;
    private Image lastImage3;

    /// <summary>
    /// After each ChangeStuffByScore loop this holds the third slot's image, the last one assigned.
    /// </summary>
    private Image lastImage;
    #endregion

    #region 当前分数信息
    /// <summary>
    /// The band whose Min and Max enclosed the score when ChangeStuffByScore last ran; it is null
    /// before that.
    /// </summary>
    private GameScoreInfo currentScoreInfo;
    #endregion

    #region 这局需要收集的材料剩余量
    /// <summary>
    /// Maps each threshold score to its pending reward. Only thresholds above the score at band
    /// creation are added, and each entry is removed as it is awarded.
    /// </summary>
    private Dictionary<int, TargetStuff> targetCount;

    /// <summary>
    /// One reward slot: material ID, the count granted, and the slot's parent object, which is
    /// animated and holds the collected markers.
    /// </summary>
    private class TargetStuff
    {
        public int ID;
        public int Num;
        public GameObject aniRoot;
        public TargetStuff(int _ID, int _Num, GameObject _aniRoot)
        {
            this.ID = _ID;
            this.Num = _Num;
            this.aniRoot = _aniRoot;
        }
    }
    #endregion

    #region 材料2，下滑之后重新排序
    Transform target;
    #endregion

    /// <summary>
    /// Order matters here: dialog, global and plan must be found before InitDialogPanel binds
    /// handlers that use them.
    /// </summary>
    protected override void OnInit()
    {
        mRemoteAdDialog = FindChild(this.gameObject, "RemoteAdDialog");
        mRomoteAdButton = FindChild(this.gameObject, "RomoteAdButton");
        mRemoteAdYesBtn = FindChild<Button>(this.gameObject, "RemoveAdYesBtn");
        mRemoteAdNoBtn = FindChild<Button>(this.gameObject, "RemoveAdNoBtn");
        guideTip = FindChild(this.gameObject, "GuideTip");
        getClothInfo = FindChild<Text>(this.gameObject, "GetClothInfo");
        GetCloth = FindChild<Button>(this.gameObject, "GetCloth");
        CloseClothPanelRoot = FindChild<Button>(this.gameObject, "CloseClothPanelRoot");
        clothPanelRoot = FindChild(this.gameObject, "ClothPanelRoot");
        scoreSlider = FindChild<Slider>(this.gameObject, "ScoreSlider");

        // Starts empty when nothing is saved. The Serialization wrapper is needed because
        // JsonUtility cannot serialize a Dictionary directly.
        ownedMaterial = new Dictionary<int, int>();
        string ownedJson = PlayerPrefs.GetString("ownedMaterial");
        if (!string.IsNullOrEmpty(ownedJson))
        {
            ownedMaterial = JsonUtility.FromJson<Serialization<int, int>>(ownedJson).ToDictionary();
        }
        StuffTipInfo = FindChild<Text>(this.gameObject, "StuffTipInfo");
        Tips = FindChild(this.gameObject, "Tips");
        Tip = FindChild(this.gameObject, "Tip");
        tipText = FindChild<Text>(Tip, "Text");
        plan = FindChild(this.gameObject, "Plan");
        global = this.gameObject.GetComponent<Global>();
        dialog = FindChild(this.gameObject, "Dialog");

        stuffTip = FindChild(this.gameObject, "StuffTip");

        InitDialogPanel();

        // Input stays disabled during the one-second fade-in, so taps are ignored until the panel
        // is fully visible.
        GraphicRaycaster gr = GetComponent<GraphicRaycaster>();
        gr.enabled = false;

        CanvasGroup cg = GetComponent<CanvasGroup>();
        cg.alpha = 0;
        cg.DOFade(1, 1).OnComplete(() =>
        {
            gr.enabled = true;
        });
        instance = this;


        // Every per-material array is sized for exactly three slots, matching the stuff1 to stuff3
        // children used throughout.
        stuffSp = new Sprite[3];
        stuffBorderSp = new Sprite[3];
        stuffTf = new Vector3[3];
        indexes = new int[3];
        stuffCount = new int[3];
        finishCollect = new bool[3];
        superStuffCount = 0;
        for (int i = 0; i < 3; ++i)
        {
            stuffCount[i] = 0;
            finishCollect[i] = false;
        }

        // A stored level different from LevelPanel.level marks a new level. For example, stored 1
        // and selected 2 sets the restart flags and resets the revive count to 1. OnClose writes
        // the level back, so reopening the same level skips this.
        Global.gameLevel = PlayerPrefs.GetInt("gameLevel", 1);
        //新的关卡
        if (Global.gameLevel != LevelPanel.level)
        {
            Launch.restart = true;
            PlayerPrefs.SetInt("revievcount", 1);
            PlayerPrefs.SetInt("restart", 1);
        }

        // The cloth button stays visible only while cloth 10301 is not owned; claiming it grants
        // four cloth IDs at once.
        GetCloth.gameObject.SetActive(!Player.instance.allClothes.Contains(10301));
        BindButton(GetCloth, () =>
        {
            // The popup opens in both branches, showing either the success text or the 5000-point
            // requirement. Sorting order 6 is the value used for every popup in this panel so it
            // draws on top.
            if (Global.Score > 5000 && !Player.instance.allClothes.Contains(10301))
            {
                Player.instance.GetCloth(10301);
                Player.instance.GetCloth(10303);
                Player.instance.GetCloth(10304);
                Player.instance.GetCloth(10305);

                getClothInfo.text = "恭喜获得了女皇套装";
                GetCloth.gameObject.SetActive(false);
            }
            else
            {
                getClothInfo.text = "最高分达到5000分可以领取";
            }
            clothPanelRoot.SetActive(true);
            clothPanelRoot.GetComponent<Canvas>().sortingOrder = 6;

            SoundManager.Play(SoundManager.SoundType.rotate);
        });


        BindButton(CloseClothPanelRoot, () =>
        {
            clothPanelRoot.SetActive(false);
            SoundManager.Play(SoundManager.SoundType.rotate);

        });

        // The FirstBack counter is persisted. Presses 1 to 3 (counter 0, 1, 2) open the confirm
        // dialog, and from the fourth press on the panel saves and goes back directly.
        BindButton("back", () =>
        {
            int n = PlayerPrefs.GetInt("FirstBack", 0);
            if (n < 3)
            {
                n++;
                PlayerPrefs.SetInt("FirstBack", n);
                TJSDKBase.Instance.AnalyzeEvent("back");
                dialog.SetActive(true);
                dialog.GetComponent<Canvas>().sortingOrder = 6;

                SoundManager.Play(SoundManager.SoundType.rotate);
            }
            else
            {
                TJSDKBase.Instance.AnalyzeEvent("back_save");
                global.Back();
                dialog.SetActive(false);
            }
            
            // Runs in both branches, so the material tip is always hidden when leaving.
            StuffTip.instance.StuffTipHide();
        });


        //道具
        superStuff = FindChild(this.gameObject, "superStuff");

        BindButton("StuffTipYesBtn", () =>
        {
            stuffTip.SetActive(false);
            SoundManager.Play(SoundManager.SoundType.rotate);
        });

        BindButton("CloseGuideTipBtn", () =>
        {
            guideTip.gameObject.SetActive(false);
            SoundManager.Play(SoundManager.SoundType.rotate);
        });

        BindButton("RomoteAdButton", () => {
            MsgRemoveAdBox();
        });

        BindButton(mRemoteAdYesBtn, () => {
            // The purchase result arrives asynchronously in RomoteAdPayCallBack.
            TJSDKBase.Instance.PayAndroid("2", "去广告", "从此游戏没有广告", RomoteAdPayCallBack);
        });

        BindButton(mRemoteAdNoBtn, () => {
            mRemoteAdDialog.SetActive(false);
        });
    }

    /// <summary>
    /// Does nothing while the guide is running, so the dialog cannot cover guide steps.
    /// </summary>
    private void MsgRemoveAdBox()
    {
        if (Player.instance.guiding)
        {
            return;
        }

        mRemoteAdDialog.SetActive(true);
        mRemoteAdDialog.GetComponent<Canvas>().sortingOrder = 6;
        SoundManager.Play(SoundManager.SoundType.rotate);
    }

    /// <summary>
    /// On success the banner is closed and both the player flag and the global flag are set, so
    /// later OnOpen and OnClose calls skip the banner. The dialog closes whatever the result.
    /// </summary>
    private void RomoteAdPayCallBack(bool result)
    {
        if (result)
        {
            TJSDKBase.Instance.CloseBanner();

            Player.instance.NoAD = true;

            Global.HasRemoveAd = true;
            mRomoteAdButton.SetActive(false);
        }
        mRemoteAdDialog.SetActive(false);
    }


    public void SetGuide()
    {
        guideTip.SetActive(true);
        guideTip.GetComponent<Canvas>().sortingOrder = 6;

        SoundManager.Play(SoundManager.SoundType.rotate);
    }


    /// <summary>
    /// score is one threshold string from the band's Points list. Like the remove-ad dialog, this
    /// is suppressed during the guide.
    /// </summary>
    private void MsgBox(string score)
    {
        if (Player.instance.guiding)
        {
            return;
        }
        StuffTipInfo.text = "达到" + score + "积分即可获得以上奖励哦！分数越高奖励越多！";
        stuffTip.SetActive(true);
        stuffTip.GetComponent<Canvas>().sortingOrder = 6;
        SoundManager.Play(SoundManager.SoundType.rotate);
    }

    /// <summary>
    /// The banner is closed first and reshown only when ads are not removed, and only if it reports
    /// ready. Every open adds a scoreChange handler, so each open must be paired with OnClose's
    /// unsubscribe.
    /// </summary>
    protected override void OnOpen(params object[] showParams)
    {
        base.Open(showParams);

        Debug.Log("Player.instance.NoAD:" + Player.instance.NoAD);
        if (TJSDKBase.Instance.IsBannerReady())
        {
            Debug.Log("ShowAD");
            TJSDKBase.Instance.CloseBanner();
            if (!Global.HasRemoveAd)
            {
                TJSDKBase.Instance.ShowBanner();
            }
        }
        Player.instance.GameTimes++;
        int newGame = PlayerPrefs.GetInt("newGame", 1);
        if (newGame == 1)
        {
            Debug.Log("new game");
        }
        Tip.SetActive(false);


        // Needs superStuff, which OnInit finds, because it also records the super item's icon
        // position.
        GetStuffPosition();

        Global.scoreChange += OnScoreChanged;
    }

    /// <summary>
    /// The first layout passes first=true, so the previously saved three materials are restored
    /// instead of rolled anew.
    /// </summary>
    public void AfterLoadAll()
    {
        // 根据分数刷新材料
        ChangeStuffByScore(true);
        StuffHelper.ResetWeight();
        Plan.CheckOver();
    }

    /// <summary>
    /// A score outside [Min, Max] rebuilds the band. A score inside only moves the slider and
    /// checks for a reached reward.
    /// </summary>
    private void OnScoreChanged(int score)
    {
        if (currentScoreInfo == null)
        {
            return;
        }
        Debug.Log("最高分" + currentScoreInfo.Max);
        Debug.Log("最低分" + currentScoreInfo.Min);


        if (score > currentScoreInfo.Max || score < currentScoreInfo.Min)
        {
            ChangeStuffByScore();
            // This runs after ChangeStuffByScore's own nested OnScoreChanged call returns. That
            // nested call awards nothing, so the counter ends at 0 for the new band.
            index = 0;
            if (score > 150 && !HasShowAd)
            {
                HasShowAd = false;

                if(!Global.HasRemoveAd && TJSDKBase.Instance.GetAdLocState() == BelviNia.EvviTec.Ads.AdLocation.AdLocState.Open)
                {
                    TagText.Create().Set("恭喜玩家解锁新的道具，任意消费可享受vip特权，体验无广告纯净版。");
                }
            }
            CheckStuffs_HasExce = false;
        }
        else
        {
            // 根据分数刷新材料进度
            int cur = score - currentScoreInfo.Min;
            // Example: band 1000 to 1899 with score 1450 gives 450 / 899, about 0.50 on the
            // slider.
            int max = currentScoreInfo.Max - currentScoreInfo.Min;

            SetSliderTarget((float)cur / max);
            CheckStuffs();
        }
    }

    /// <summary>
    /// Takes the first enumerated pending entry whose threshold is at or below Global.Score and
    /// awards only that one. If one change passes two thresholds, the second is awarded on a later
    /// change within the band.
    /// </summary>
    void CheckStuffs()
    {
        TargetStuff targetStuff = null;
        int key = 0;
        foreach (var item in targetCount)
        {
            if (item.Key <= Global.Score)
            {
                index++;
                Debug.Log("index:" + index);
                key = item.Key;
                targetStuff = item.Value;
                break;
            }
        }
        // key stays 0 when nothing was reached, so this branch is skipped.
        if (key != 0)
        {
            targetCount.Remove(key);
            if (this.ownedMaterial.ContainsKey(targetStuff.ID))
            {
                this.ownedMaterial[targetStuff.ID] += targetStuff.Num;
            }
            else
            {
                this.ownedMaterial.Add(targetStuff.ID, targetStuff.Num);
            }
            if (ownedMaterial != null && ownedMaterial.Count > 0)
            {
                string data = JsonUtility.ToJson(new Serialization<int, int>(ownedMaterial));
                PlayerPrefs.SetString("ownedMaterial", data);
            }

            // Pulses the slot up for 0.2 seconds. The collected markers, sound, sprite updates and
            // tip switching all run in the completion callback, after the pulse.
            targetStuff.aniRoot.transform.DOScale(1.1f, 0.2f).OnComplete(() =>
            {
                FindChild(targetStuff.aniRoot, "Geted").SetActive(true);
                FindChild(targetStuff.aniRoot, "Geted1").SetActive(true);

                SoundManager.Play(SoundManager.SoundType.getitem);
                targetStuff.aniRoot.transform.DOScale(1, 0.2f);

                Debug.Log("Global.Score" + Global.Score);
                CheckStuffs_HasExce = true;

                Debug.Log("设置展示图片" + index);
                // Example: a fourth award gives index 4, which becomes 1 and fills StuffTip's
                // first sprite slot again.
                if (index >= 4)
                {
                    index = 1;
                }

                if (index == 1)
                {
                    Debug.Log("index == 1");
                    // The sprite comes from the child named stuff plus the award count, found
                    // under the awarded slot's parent object.
                    StuffTip.instance.SetStuff1_Sprite(FindChild(targetStuff.aniRoot, $"stuff{index}").GetComponent<Image>().sprite);
                    StuffTip.instance.SetStuffOnly_Sprite(FindChild(targetStuff.aniRoot, $"stuff{index}").GetComponent<Image>().sprite);

                    if (TJSDKBase.Instance.GetAdLocState() == BelviNia.EvviTec.Ads.AdLocation.AdLocState.Open)
                    {
                        TagText.Create().Set("恭喜玩家解锁新的道具，任意消费可享受vip特权，体验无广告纯净版。");
                    }
                }


                if (index == 2)
                {
                    Debug.Log("index == 2");
                    StuffTip.instance.SetStuff2_Sprite(FindChild(targetStuff.aniRoot, $"stuff{index}").GetComponent<Image>().sprite);
                    StuffTip.instance.SetStuffOnly_Sprite(FindChild(targetStuff.aniRoot, $"stuff{index}").GetComponent<Image>().sprite);

                    if (TJSDKBase.Instance.GetAdLocState() == BelviNia.EvviTec.Ads.AdLocation.AdLocState.Open)
                    {
                        TagText.Create().Set("恭喜玩家解锁新的道具，任意消费可享受vip特权，体验无广告纯净版。");
                    }
                }

                if (index == 3)
                {
                    Debug.Log("index ==3");
                    HasShowAd = true;
                    StuffTip.instance.SetStuff3_Sprite(FindChild(targetStuff.aniRoot, $"stuff{index}").GetComponent<Image>().sprite);
                    StuffTip.instance.SetStuffOnly_Sprite(FindChild(targetStuff.aniRoot, $"stuff{index}").GetComponent<Image>().sprite);
                    Debug.Log("展示广告");

                    if (!Global.HasRemoveAd && TJSDKBase.Instance.GetAdLocState() == BelviNia.EvviTec.Ads.AdLocation.AdLocState.Open)
                    {
                        TagText.Create().Set("恭喜玩家解锁新的道具，任意消费可享受vip特权，体验无广告纯净版。");
                    }
                }

                Debug.Log("达到材料了");
                // Scores from 150 to 199 show the three-material tip, and 200 or more show the
                // single-material tip. Below 150 the tip state is left unchanged.
                if (Global.Score >= 150 && Global.Score < 200)
                {
                    StuffTip.instance.StuffTipOnlyHide();
                    StuffTip.instance.StuffTipShow();
                    Debug.Log("score > 150--");
                }
                else if (Global.Score >= 200)
                {
                    StuffTip.instance.StuffTipHide();
                    StuffTip.instance.StuffOnlyTipShow();
                }

            });



        }
    }

    /// <summary>
    /// Tweens over 0.2 seconds, so rapid score changes restart the slider's motion toward the
    /// newest value.
    /// </summary>
    private void SetSliderTarget(float value)
    {
        scoreSlider.DOValue(value, 0.2f);
    }

    /// <summary>
    /// first=true reuses the materials saved under LasetIndexes as "a;b;c". Otherwise three new
    /// materials are rolled. The choice is saved back in the same format either way.
    /// </summary>
    void ChangeStuffByScore(bool first = false)
    {
        // The necessary-material setup runs only on a first build while MaxLevel is at most 2.
        if (first && Player.instance.MaxLevel <= 2)
        {
            StuffHelper.SetNecessary();
        }
        targetCount = new Dictionary<int, TargetStuff>();
        //上次界面中的材料
        string materialString = PlayerPrefs.GetString("LasetIndexes");
        if (first)
        {
            if (!string.IsNullOrEmpty(materialString))
            {
                string[] strs = materialString.Split(';');
                for (int i = 0; i < strs.Length; ++i)
                {
                    indexes[i] = UtilTools.IntParse(strs[i]);
                }
            }
            else
            {
                indexes = StuffHelper.RandomThreeMaterials();
            }
        }
        else
        {
            indexes = StuffHelper.RandomThreeMaterials();
        }
        PlayerPrefs.SetString("LasetIndexes", $"{indexes[0]};{indexes[1]};{indexes[2]}");
        // Selects a template row whose inclusive Min to Max range contains the current score.
        GameScoreInfo info = TemplateManager.GetTemplateData<GameScoreInfoData>().Query(tempdata =>
        {
            if (tempdata.Min <= Global.Score && tempdata.Max >= Global.Score)
            {
                return true;
            }
            return false;
        });
        if (info != null)
        {
            currentScoreInfo = info;
        }
        else
        {
            currentScoreInfo = new GameScoreInfo();
            // Fallback band for scores above every template row: each band spans 900 points
            // starting at 3101. Example: score 4500 gives Min 3101 + (1399/900)*900 = 4001 and Max
            // 4900. Scores below 3100 do not reach this branch only if the template table covers
            // them.
            currentScoreInfo.Min = 3101 + ((Global.Score - 3101) / 900) * 900;
            currentScoreInfo.Max = currentScoreInfo.Min + 899;
            // Thresholds are a third, two thirds and all of the band. For Min 4001 this gives
            // 4300;4600;4900.
            currentScoreInfo.Points = $"{currentScoreInfo.Min - 1 + 300};{currentScoreInfo.Min - 1 + 600};{currentScoreInfo.Min - 1 + 900}";
            currentScoreInfo.MCountBase = 3; 
            currentScoreInfo.MCountChange = 2;
        }
        // The loop reads scores[0] to scores[2], so Points must hold at least three entries.
        string[] scores = currentScoreInfo.Points.Split(';');
        stuffSp = StuffHelper.SetSprite(indexes);


        stuff = FindChild(this.gameObject, "Stuff");
        int range = currentScoreInfo.Max - currentScoreInfo.Min;
        for (int i = 0; i < 3; ++i)
        {
            string stuffName = "stuff" + (i + 1);
            Image img = FindChild<Image>(stuff, stuffName);
            if (Global.Score <= 150)
            {
                if (i == 0)
                {
                    lastImage1 = img;
                }
                if (i == 1)
                {
                    lastImage2 = img;
                }
                if (i == 2)
                {
                    lastImage3 = img;
                }
            }
            lastImage = img;
            Text stuffString = FindChild<Text>(img.gameObject, "stuffName");
            Text stuffScoreString = FindChild<Text>(img.gameObject, "stuffScore");
            stuffScoreString.text = scores[i];
            // A for loop shares one variable across iterations, so this per-iteration copy gives
            // each button's closure its own slot number. It also shadows the index field inside
            // the loop.
            int index = i;
            BindButton(img.GetComponent<Button>(), () =>
            {
                MsgBox(scores[index]);
            });
            // UnityEngine.Object.ToString yields the name followed by the type, so the first word
            // is the sprite name used as the template key. The icon path is loaded from Resources
            // without its file extension.
            StuffInfo stuffInfo = TemplateManager.GetTemplateData<StuffInfoData>().GetTemplate(stuffSp[i].ToString().Split(' ')[0]);
            if (stuffSp[i] != null)
            {
                img.sprite = Resources.Load<Sprite>("Image/Stuff/" + stuffInfo.IconPath.Split('.')[0]);
            }
            int ID = indexes[i] + 100;
            TargetStuff ts = new TargetStuff(ID, GetRandomCount(currentScoreInfo), img.transform.parent.gameObject);
            // x is the threshold's fraction of the band scaled to 250. For Min 4001, range 899 and
            // threshold 4300, x = 250 * 299 / 899, about 83.1; the slot starts at about 383 and
            // slides to about -41.9.
            Vector3 target = new Vector3((250f * (UtilTools.IntParse(scores[i]) - currentScoreInfo.Min)) / range, 38);
            // Stops any tweens still running from a previous band, so old and new animations do
            // not fight over the same transform.
            ts.aniRoot.transform.DOKill();

            // On the first build slots slide in immediately. Otherwise each slot pulses, shrinks
            // to zero over 0.5 seconds, then repositions and slides in at full scale.
            if (first)
            {
                (ts.aniRoot.transform as RectTransform).anchoredPosition = new Vector2(target.x + 300, target.y);
                target.x -= 125;
                (ts.aniRoot.transform as RectTransform).DOLocalMove(target, 0.5f);
                ts.aniRoot.transform.localScale = Vector3.one;
            }
            else
            {
                ts.aniRoot.transform.DOScale(1.1f, 0.3f).OnComplete(() =>
                {
                    ts.aniRoot.transform.DOScale(0, 0.5f).OnComplete(() =>
                    {
                        (ts.aniRoot.transform as RectTransform).anchoredPosition = new Vector2(target.x + 300, target.y);
                        target.x -= 125;
                        (ts.aniRoot.transform as RectTransform).DOLocalMove(target, 0.5f);
                        ts.aniRoot.transform.localScale = Vector3.one;
                    });
                });
            }

            StuffHelper.RemoveNecessaryMa(ts.ID, ts.Num);
            // Thresholds already passed are shown as collected but never enter targetCount, so
            // they are not awarded or added to ownedMaterial.
            if (UtilTools.IntParse(scores[i]) <= Global.Score)
            {
                FindChild(ts.aniRoot, "Geted").SetActive(true);
                FindChild(ts.aniRoot, "Geted1").SetActive(true);
            }
            else
            {
                FindChild(ts.aniRoot, "Geted").SetActive(false);
                FindChild(ts.aniRoot, "Geted1").SetActive(false);
                targetCount.Add(UtilTools.IntParse(scores[i]), ts);
            }
            FindChild<Text>(img.gameObject, "Text").text = ts.Num.ToString();
            stuffString.text = stuffInfo.Name;
        }

        // Brings the slider in line with the new band. CheckStuffs finds nothing here because
        // every pending threshold is above the current score.
        OnScoreChanged(Global.Score);
    }

    /// <summary>
    /// Random.Range with integers excludes the upper bound, so the result is MCountBase plus 0 to
    /// MCountChange - 1, raised to at least 1. The fallback band's 3 and 2 therefore give 3 or 4.
    /// </summary>
    private int GetRandomCount(GameScoreInfo info)
    {
        int num = info.MCountBase;
        num += UnityEngine.Random.Range(0, info.MCountChange);
        if (num < 1)
        {
            num = 1;
        }
        return num;
    }

    /// <summary>
    /// Saving the current level here means the next OnInit on the same level does not set the
    /// restart flags.
    /// </summary>
    protected override void OnClose(bool pushSelf)
    {
        if (!Global.HasRemoveAd)
        {
            TJSDKBase.Instance.CloseBanner();
        }

        Global.scoreChange -= OnScoreChanged;
        PlayerPrefs.SetInt("gameLevel", LevelPanel.level);
        Grid.SaveAll();
        SaveAll();
        TimerManager.Destroy("EmergeStuff");
    }

    /* 退出 */
    public void Back()
    {
        // The main panel is created first. This panel then blocks input and fades out over one
        // second before hiding itself.
        UIManager.CreatePanel<MainPanel>(true, true);
        GraphicRaycaster gr = GetComponent<GraphicRaycaster>();
        gr.enabled = false;

        CanvasGroup cg = GetComponent<CanvasGroup>();
        cg.DOFade(0, 1).OnComplete(() =>
        {
            HideSelf();
        });
    }

    /// <summary>
    /// Assigns the stuffSp sprites directly, unlike ChangeStuffByScore, which loads icons from
    /// Resources.
    /// </summary>
    public void SetStuffImg()
    {
        stuff = FindChild(this.gameObject, "Stuff");
        for (int i = 0; i < 3; ++i)
        {
            string stuffName = "stuff" + (i + 1);
            Image img = FindChild(stuff, stuffName).GetComponent<Image>();
            if (stuffSp[i] != null)
            {
                img.sprite = stuffSp[i];
            }
        }
    }

    /* 记录三种材料位置 */
    public void GetStuffPosition()
    {
        // Records world positions at the moment of the call; Reset calls this straight after
        // starting the slot animations.
        stuff = FindChild(this.gameObject, "Stuff");
        for (int i = 0; i < 3; ++i)
        {
            string stuffName = "stuff" + (i + 1);
            stuffTf[i] = FindChild(stuff, stuffName).transform.position;
        }
        superStuffTf = FindChild(superStuff, "icon").transform.position;
    }

    /* 查找指定材料是第几种 */
    public int FindIndex(Sprite sp)
    {
        // Compares sprite references and returns -1 when the sprite is not one of the three
        // current materials.
        for (int i = 0; i < 3; ++i)
        {
            if (stuffSp[i] == sp)
            {
                return i;
            }
        }
        return -1;
    }

    public void SaveAll()
    {
        // Once cleared, OnOpen no longer treats the session as a new game.
        PlayerPrefs.SetInt("newGame", 0);
    }

    public void ChangeStuffCount()
    {
    }

    /* 跳转结算面板 */
    public void Settlement()
    {
        UIManager.CreatePanel<SettlementPanel>(true);
    }

    /// <summary>
    /// Rebuilds with first=true, so the saved materials are kept while the per-slot counts and the
    /// super item count are zeroed.
    /// </summary>
    public void Reset()
    {
        ChangeStuffByScore(true);
        GetStuffPosition();

        for (int i = 0; i < 3; ++i)
        {
            stuffCount[i] = 0;
        }
        superStuffCount = 0;
        ChangeStuffCount();
    }

    public void ChangeSuperStuffCount()
    {
        // Writes to the first Text found under the super item object.
        superStuff.GetComponentInChildren<Text>().text = superStuffCount.ToString();
    }

    /// <summary>
    /// YesBtn saves and goes back, and NoBtn hides the plan and opens settlement. Both log separate
    /// analytics events.
    /// </summary>
    public void InitDialogPanel()
    {
        BindButton(FindChild<Button>(dialog, "CloseBtn"), () =>
        {
            dialog.SetActive(false);
            SoundManager.Play(SoundManager.SoundType.rotate);
        });
        BindButton(FindChild<Button>(dialog, "YesBtn"), () =>
        {
            TJSDKBase.Instance.AnalyzeEvent("back_save");
            global.Back();
            dialog.SetActive(false);
        });
        BindButton(FindChild<Button>(dialog, "NoBtn"), () =>
        {
            TJSDKBase.Instance.AnalyzeEvent("back_over");
            plan.SetActive(false);
            instance.Settlement();
            dialog.SetActive(false);
        });
    }
    public void ShowPlan()
    {
        plan.SetActive(true);
    }
    /// <summary>
    /// Shows the cloth currently targeted by StuffHelper.clothID. A positive num shows how many are
    /// still missing; otherwise the material is reported complete and finishCollect[index] is set.
    /// Here index is the parameter, not the field.
    /// </summary>
    public void ShowTips(string id, int num, int index)
    {
        ClothInfo clothInfo = TemplateManager.GetTemplateData<ClothInfoData>().GetTemplate(StuffHelper.clothID);
        UGUISprite img = FindChild<UGUISprite>(Tip, "Image");
        BindAtlasSpriteFitSize(img, AtlasManager.instance.GetAtlas((Gender)clothInfo.Gender, (ClothType)clothInfo.Type), clothInfo.IconPath);

        FindChild<Text>(Tip, "Text (1)").text = clothInfo.Name;
        if (num > 0)
        {
            tipText.text = "还差" + num.ToString() + "个" + TemplateManager.GetTemplateData<StuffInfoData>().GetTemplate(id).Name + "哦！";
        }
        else
        {
            tipText.text = TemplateManager.GetTemplateData<StuffInfoData>().GetTemplate(id).Name + "材料收集全了~";
            finishCollect[index] = true;
        }
        // The Tip template stays hidden (OnOpen deactivates it). Each call shows a fresh clone at
        // the template's position, so several tips can be visible at once.
        GameObject obj = Instantiate(Tip);
        obj.transform.SetParent(Tips.transform);
        obj.transform.localPosition = Tip.transform.localPosition;
        obj.SetActive(true);
        StartCoroutine(HideTips(obj));
    }

    /// <summary>
    /// Each clone shows for 2.5 seconds, hides its text, plays the close animation for 0.5 seconds,
    /// and is then destroyed.
    /// </summary>
    IEnumerator HideTips(GameObject tip)
    {
        yield return new WaitForSeconds(2.5f);
        FindChild(tip, "Text").SetActive(false);
        tip.GetComponentInChildren<Animator>().Play("TipAniClose");
        yield return new WaitForSeconds(0.5f);
        Destroy(tip);
    }
}
