/*
 * Plays one-shot effects and looping background music through two AudioSources. Play and
 * ChangeBGSound are static and reach the component through instance, which Awake sets, or which
 * Play finds by the object name SoundManager. Effects and music start only when
 * Player.instance.SoundOpen is 0. ChangeBGSound fades the current track out before changeBGSound
 * swaps the clip and fades the new one in.
 */
using DG.Tweening;
using UnityEngine;


public class SoundManager : MonoBehaviour
{
    private static SoundManager instance = null;
    public enum SoundType
    {
        bomb,
        game_over,
        join,
        put,
        rotate,
        getitem,
        getitem1,
        photo,
        openWindow,
        compose,
        loading,
        award,
		mark
    }

    public enum BGType
    {
        none,
        outBG,
        inBG
    }

    public AudioSource AS;

    public AudioSource BG;

    public AudioClip bgOut;
    public AudioClip bgIn;

    public AudioClip bomb;
    public AudioClip game_over;
    public AudioClip join;
    public AudioClip put;
    public AudioClip rotate;
    public AudioClip getitem;
    public AudioClip getitem1;
    public AudioClip photo;
    public AudioClip openWindow;
    public AudioClip compose;
    public AudioClip loading;
    public AudioClip award;
	public AudioClip mark;

    void Awake()
    {
        // The first component to wake claims instance; later ones leave it unchanged.
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Init()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// All effects share the AS source, so starting one replaces and cuts off any clip still
    /// playing.
    /// </summary>
    public static void Play(SoundType st)
    {
        if (instance == null)
        {
            // Covers calls made before any Awake has run; Init only fills instance while it is
            // still null.
            GameObject.Find("SoundManager").GetComponent<SoundManager>().Init();
        }
        switch (st)
        {
            case SoundType.bomb:
                instance.AS.clip = instance.bomb;
                break;
            case SoundType.game_over:
                instance.AS.clip = instance.game_over;
                break;
            case SoundType.join:
                instance.AS.clip = instance.join;
                break;
            case SoundType.put:
                instance.AS.clip = instance.put;
                break;
            case SoundType.rotate:
                instance.AS.clip = instance.rotate;
                break;
            case SoundType.getitem:
                instance.AS.clip = instance.getitem;
                break;
            case SoundType.getitem1:
                instance.AS.clip = instance.getitem1;
                break;
            case SoundType.photo:
                instance.AS.clip = instance.photo;
                break;
            case SoundType.openWindow:
                instance.AS.clip = instance.openWindow;
                break;
            case SoundType.compose:
                instance.AS.clip = instance.compose;
                break;
            case SoundType.loading:
                instance.AS.clip = instance.loading;
                break;
            case SoundType.award:
                instance.AS.clip = instance.award;
                break;
			case SoundType.mark:
				instance.AS.clip = instance.mark;
				break;
        }
        instance.AS.loop = false;
        // Any SoundOpen value other than 0 leaves the clip assigned but silent.
        if (Player.instance.SoundOpen == 0)
        {
            instance.AS.Play();
        }
    }

    /// <summary>
    /// Last requested music type; a repeated request for it returns early.
    /// </summary>
    static BGType lastbt = BGType.none;
    public static void ChangeBGSound(BGType bt)
    {
        // lastbt is updated before the fade finishes, so a second request for the same type during
        // the fade-out is also ignored.
        if(lastbt == bt)
        {
            return;
        }

        lastbt = bt;
        // Killing the running fade stops an earlier fade-out's callback from swapping in an
        // outdated clip.
        instance.BG.DOKill();
        // With no clip loaded there is nothing to fade, so the switch happens at once.
        if (instance.BG.clip != null)
        {
            instance.BG.DOFade(0, 0.3f).OnComplete(() =>
            {
                changeBGSound(bt);
            });
        }
        else
        {
            changeBGSound(bt);
        }
    }

    static void changeBGSound(BGType bt)
    {
        switch (bt)
        {
            case BGType.none:
                instance.BG.clip = null;
                break;
            case BGType.outBG:
                instance.BG.clip = instance.bgOut;
                break;
            case BGType.inBG:
                instance.BG.clip = instance.bgIn;
                break;
        }
        // The volume ends at 0.2 and the track loops; none leaves the clip null.
        instance.BG.DOFade(0.2f, 0.3f);
        instance.BG.volume = 0.2f;
        instance.BG.loop = true;
        if (Player.instance.SoundOpen == 0)
        {
            instance.BG.Play();
        }
    }
}
