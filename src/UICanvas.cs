using UnityEngine;

// The scene's UI root; registers the prefabs set on it
public class UICanvas : MonoBehaviour
{
    public static UICanvas instance;

    public GameObject TagTextPrefab;
    public GameObject ScoreTagPrefab;
    public GameObject OverInfoFormPrefab;
    public GameObject EffectPrefab;

    void Awake()
    {
        instance = this;
        TagText.PREFAB = TagTextPrefab;
        ScoreTag.PREFAB = ScoreTagPrefab;
        OverInfoForm.PREFAB = OverInfoFormPrefab;
        Effect.PREFAB = EffectPrefab;
    }
}
