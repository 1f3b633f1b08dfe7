using UnityEngine;

// A window on the UI canvas
public class Form : MonoBehaviour
{
    protected void Awake()
    {
        transform.SetParent(UICanvas.instance.transform, false);
    }

    public virtual void Close()
    {
        Destroy(gameObject);
    }
}
