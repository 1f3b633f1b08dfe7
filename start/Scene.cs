// The part of Unity that loads the game scene and its prefabs: it builds the scene's objects with
// the components and inspector values that the scripts read, and registers the panel prefabs with
// just the children and components that each panel looks up. The tests build the same scene.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Top-level objects made by Root, in creation order; Build uses Last() right after Root to
    /// attach children, and FindAny searches them.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    public static void Build()
    {
        // Both are cleared before anything is made, so objects from an earlier Build are not kept
        // in roots.
        EngineHost.Clear();
        roots.Clear();
        // Panel prefabs are registered before any scene object wakes, since Launch creates
        // GamePanel from UI/GamePanel when it starts.
        RegisterPanels();

        // Its Awake loads SDKConfig and picks the pay class when the roots are activated at the
        // end of Build.
        Root("TJSDK").AddComponent<TJSDKBase>();

        GameObject sound = Root("SoundManager");
        SoundManager sm = sound.AddComponent<SoundManager>();
        sm.AS = sound.AddComponent<AudioSource>();
        sm.BG = sound.AddComponent<AudioSource>();
        // Every public AudioClip field of SoundManager gets a one-second mono clip of 44100
        // samples at 44100 Hz, named after the field, so none is left null.
        foreach (FieldInfo f in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            f.SetValue(sm, AudioClip.Create(f.Name, 44100, 1, 44100, false));
        }

        // Prefab fields are filled before activation because UICanvas.Awake copies them into the
        // static PREFAB fields of TagText, ScoreTag, OverInfoForm and Effect.
        UICanvas canvas = Root("UICanvas").AddComponent<UICanvas>();
        GameObject tag = EngineHost.NewPrefab("TagText");
        tag.AddComponent<TagText>().Info = tag.AddComponent<Text>();
        canvas.TagTextPrefab = tag;
        GameObject scoreTag = EngineHost.NewPrefab("ScoreTag");
        scoreTag.AddComponent<Text>();
        scoreTag.AddComponent<ScoreTag>();
        canvas.ScoreTagPrefab = scoreTag;
        GameObject over = EngineHost.NewPrefab("OverInfoForm");
        OverInfoForm form = over.AddComponent<OverInfoForm>();
        form.image = over.AddComponent<Image>();
        Child(over, "OverClose").AddComponent<Button>().onClick.AddListener(form.Close);
        canvas.OverInfoFormPrefab = over;
        canvas.EffectPrefab = EngineHost.NewPrefab("Effect");
        canvas.EffectPrefab.AddComponent<Effect>();

        // roots.Last() is the object Root just made, so Best and Stars become children of
        // ScoreBoard and StarBoard.
        Root("ScoreBoard").AddComponent<ScoreBoard>().Info = Child(roots.Last(), "Best").AddComponent<Text>();
        Root("StarBoard").AddComponent<StarBoard>().Info = Child(roots.Last(), "Stars").AddComponent<Text>();
        Root("ScoreShow").AddComponent<Text>();
        roots.Last().AddComponent<ScoreShow>();

        // The GetBin button calls the bin's GetBin; Number holds its Text.
        RubbishBin bin = Root("RubbishBin").AddComponent<RubbishBin>();
        bin.Get = Child(bin.gameObject, "GetBin").AddComponent<Button>();
        bin.Get.onClick.AddListener(bin.GetBin);
        bin.Number = Child(bin.gameObject, "Number").AddComponent<Text>();

        GameObject share = Root("ShareTextureControl");
        share.AddComponent<Camera>();
        ShareTextureControl stc = share.AddComponent<ShareTextureControl>();
        stc.ShareTextureGridPrefab = EngineHost.NewPrefab("ShareCell");
        stc.ShareTextureGridPrefab.AddComponent<Image>();
        stc.ShareTextureGridPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 60);
        stc.ShareTextureGridParent = Child(share, "ShareBoard").transform;
        stc.Score = Child(share, "ShareScore").AddComponent<Text>();
        stc.Pecent = Child(share, "SharePecent").AddComponent<Text>();
        stc.Slogan = Child(share, "ShareSlogan").AddComponent<Text>();

        ShareForm shareForm = Root("ShareForm").AddComponent<ShareForm>();
        shareForm.beatNum = Child(shareForm.gameObject, "beatNum").AddComponent<Text>();
        Image shareImage = Child(shareForm.gameObject, "ShareImage").AddComponent<Image>();
        // The Share button hands the ShareImage image to ScreenShot through a lambda.
        Child(shareForm.gameObject, "Share").AddComponent<Button>().onClick.AddListener(() => shareForm.ScreenShot(shareImage));

        GameObject particles = Root("ParticleCamera");
        particles.AddComponent<Camera>();
        // Four particle children, Firework01 to Firework04, which the show command can report as
        // playing or stopped.
        for (int i = 1; i <= 4; i++)
        {
            Child(particles, "Firework0" + i).AddComponent<ParticleSystem>();
        }
        GameObject fireworks = Root("Fireworks");
        fireworks.AddComponent<TextureRender>().iawImage = fireworks.AddComponent<RawImage>();

        Root("FirstPack");
        Root("StartGame").AddComponent<StartGame>();
        // Launch is the last root, so every object above it is awake before it is.
        Root("Launch").AddComponent<Launch>();

        // Loading the scene wakes its objects.
        foreach (GameObject r in roots)
        {
            // Roots were made inactive so no component woke before its fields were set; activating
            // in list order wakes TJSDK first and Launch last.
            r.SetActive(true);
        }
    }

    // Any object of the scene by name, hidden ones too.
    public static GameObject FindAny(string name)
    {
        // Searches each live root's whole subtree, inactive parts too, returning the first name
        // match in root order then hierarchy order; panels created at run time sit under UICanvas,
        // so they are found there.
        return roots.Where(r => r != null).SelectMany(r => r.GetComponentsInChildren<Transform>(true))
            .Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    }

    /// <summary>
    /// Roots start inactive so nothing wakes before Build has set every field.
    /// </summary>
    static GameObject Root(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    /// <summary>
    /// Children are active unless stated; an inactive child stays hidden until something activates
    /// it.
    /// </summary>
    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    static Button Button(GameObject parent, string name)
    {
        return Child(parent, name).AddComponent<Button>();
    }

    /// <summary>
    /// Windows start hidden and carry their own Canvas.
    /// </summary>
    static GameObject Window(GameObject parent, string name)
    {
        GameObject go = Child(parent, name, false);
        go.AddComponent<Canvas>();
        return go;
    }

    static void RegisterPanels()
    {
        // Global rides on the GamePanel prefab, so it wakes each time the panel is created, along
        // with a GraphicRaycaster and a CanvasGroup.
        GameObject panel = Panel<GamePanel>();
        panel.AddComponent<Global>();
        panel.AddComponent<GraphicRaycaster>();
        panel.AddComponent<CanvasGroup>();
        Button(panel, "back");
        Button(panel, "GetCloth");
        GameObject cloth = Window(panel, "ClothPanelRoot");
        Child(cloth, "GetClothInfo").AddComponent<Text>();
        Button(cloth, "CloseClothPanelRoot");
        Button(panel, "RomoteAdButton");
        GameObject removeAd = Window(panel, "RemoteAdDialog");
        Button(removeAd, "RemoveAdYesBtn");
        Button(removeAd, "RemoveAdNoBtn");
        Button(Window(panel, "GuideTip"), "CloseGuideTipBtn");
        GameObject dialog = Window(panel, "Dialog");
        Button(dialog, "CloseBtn");
        Button(dialog, "YesBtn");
        Button(dialog, "NoBtn");
        GameObject hint = Window(panel, "StuffTip");
        Child(hint, "StuffTipInfo").AddComponent<Text>();
        Button(hint, "StuffTipYesBtn");

        // RewardTip is active, so StuffTip.Awake sets the static instance when the panel is
        // created; its two views start hidden until StuffTipShow or StuffOnlyTipShow.
        StuffTip rewardTip = Child(panel, "RewardTip").AddComponent<StuffTip>();
        rewardTip.ThreeTip = Child(rewardTip.gameObject, "ThreeTip", false);
        rewardTip.Stuff1 = Child(rewardTip.ThreeTip, "TipStuff1").AddComponent<Image>();
        rewardTip.Stuff2 = Child(rewardTip.ThreeTip, "TipStuff2").AddComponent<Image>();
        rewardTip.Stuff3 = Child(rewardTip.ThreeTip, "TipStuff3").AddComponent<Image>();
        rewardTip.OnlyTip = Child(rewardTip.gameObject, "OnlyTip", false);
        rewardTip.StuffOnly = Child(rewardTip.OnlyTip, "TipStuffOnly").AddComponent<Image>();

        Child(panel, "ScoreSlider").AddComponent<Slider>();
        GameObject stuff = Child(panel, "Stuff");
        // Three reward slots, Reward1 to Reward3, each with an image button and three texts, plus
        // two hidden markers, Geted and Geted1.
        for (int i = 1; i <= 3; i++)
        {
            GameObject reward = Child(stuff, "Reward" + i);
            GameObject slot = Child(reward, "stuff" + i);
            slot.AddComponent<Image>();
            slot.AddComponent<Button>();
            Child(slot, "stuffName").AddComponent<Text>();
            Child(slot, "stuffScore").AddComponent<Text>();
            Child(slot, "Text").AddComponent<Text>();
            Child(reward, "Geted", false);
            Child(reward, "Geted1", false);
        }
        GameObject superStuff = Child(panel, "superStuff");
        Child(superStuff, "icon");
        Child(superStuff, "Count").AddComponent<Text>();
        GameObject tip = Child(Child(panel, "Tips"), "Tip", false);
        tip.AddComponent<Animator>();
        Child(tip, "Text").AddComponent<Text>();
        Child(tip, "Text (1)").AddComponent<Text>();
        Child(tip, "Image").AddComponent<UGUISprite>();
        GameObject plan = Child(panel, "Plan");
        // Three Plan children: each Plan.Awake adds itself to Plan.Plans and draws a random piece,
        // so the fill command's CheckOver tests all three.
        for (int i = 0; i < 3; i++)
        {
            Child(plan, "Plan" + i).AddComponent<Plan>();
        }

        Panel<MainPanel>();
        Panel<SettlementPanel>();
        // AwardPanel finds AwardText, ClothIcon and CloseBtn by name, so those exact names are
        // required.
        GameObject award = Panel<AwardPanel>();
        Child(award, "AwardText").AddComponent<Text>();
        Child(award, "ClothIcon").AddComponent<UGUISprite>();
        Button(award, "CloseBtn");
    }

    static GameObject Panel<T>() where T : PanelLogic
    {
        // The prefab is registered at UI/<type name>, the path UIManager.CreatePanel loads.
        GameObject go = EngineHost.NewPrefab(typeof(T).Name);
        go.AddComponent<T>();
        EngineHost.RegisterPrefab("UI/" + typeof(T).Name, go);
        return go;
    }
}
