/*
 * Shows one toast at a time. Create reuses the live instance or instantiates the prefab, whose
 * Awake sets instance and parents it under the canvas. Set fades the text in, then out, over 0.9 s
 * each, and then destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TagText : MonoBehaviour
{
    public static GameObject PREFAB;
    public Text Info;
    public static TagText instance;

    Tween tween;
    public static TagText Create()
    {
        // A destroyed toast compares equal to null in Unity, so a new one is made after the
        // previous one fades out.
        if (instance != null) return instance;
        Instantiate(PREFAB);
        return instance;
    }

    // Use this for initialization
    void Awake()
    {
        instance = this;
        transform.SetParent(UICanvas.instance.transform, false);
    }

    public void Set(string s)
    {
        // Repeating the text already showing is ignored; new text kills the running fade and
        // restarts it.
        if (tween != null)
        {
            if (Info.text != s)
            {
                tween.Kill(false);
            }
            else
            {
                return;
            }
        }
        Info.color = new Color(1, 1, 1, 0);
        tween = Info.DOColor(Color.white, 0.9f).OnComplete(() =>
        {
            tween = Info.DOColor(new Color(1, 1, 1, 0), 0.9f).OnComplete(() =>
            {
                Destroy(gameObject);
            });
        });
        Info.text = s;
    }
}
