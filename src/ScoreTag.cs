/*
 * Creates a floating score popup. Create instantiates the shared prefab under the UI canvas and
 * sets its text; Start lifts it 100 units in 0.5 s, then Remove drops it 50 units while fading it
 * to clear in 0.3 s and destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ScoreTag : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before Create is called.
    /// </summary>
    public static GameObject PREFAB;
    public Text Info;

    void Awake()
    {
        transform.SetParent(UICanvas.instance.transform, false);
        Info = GetComponent<Text>();
    }

    // Use this for initialization
    void Start()
    {
        transform.DOMove(transform.position + Vector3.up * 100, 0.5f, false).OnComplete(() =>
        {
            Remove();
        });
    }

    void Remove()
    {
        transform.DOMove(transform.position + Vector3.down * 50, 0.3f, false);
        Info.DOColor(Color.clear, 0.3f).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }

    public static void Create(Vector3 position, string s)
    {
        // Awake runs inside Instantiate, so Info is already set here, and Start runs later, so the
        // lift begins from this position.
        ScoreTag st = Instantiate(PREFAB).GetComponent<ScoreTag>();
        st.transform.position = position;
        st.Info.text = s;
    }
}
