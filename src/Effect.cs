/*
 * Spawns self-removing effect objects on the UI canvas and lets static code run coroutines there.
 */
using System.Collections;
using UnityEngine;

// A short effect that removes itself
public class Effect : MonoBehaviour
{
    public static GameObject PREFAB;
    public int blockType;
    float life = 0.5f;

    public static void Create2(int blockType, Vector3 position)
    {
        Effect effect = Instantiate(PREFAB).GetComponent<Effect>();
        effect.transform.SetParent(UICanvas.instance.transform, false);
        effect.transform.position = position;
        effect.blockType = blockType;
    }

    void Update()
    {
        life -= Time.deltaTime;
        if (life <= 0)
        {
            Destroy(gameObject);
        }
    }
}

public static class EffectTimer
{
    public static void Do(IEnumerator routine)
    {
        // Coroutines run on the canvas object, so they stop if it is destroyed or deactivated.
        UICanvas.instance.StartCoroutine(routine);
    }
}
