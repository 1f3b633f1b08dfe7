/*
 * Instantiates panel prefabs under the UI canvas and runs Setup at once, so each panel inits and
 * opens on creation; UICanvas.instance must already be set.
 */
using UnityEngine;

public static class UIManager
{
    // Panel prefabs are Resources "UI/<panel type name>"
    public static T CreatePanel<T>(bool pushSelf, params object[] showParams) where T : PanelLogic
    {
        GameObject go = Object.Instantiate(Resources.Load<GameObject>("UI/" + typeof(T).Name));
        go.transform.SetParent(UICanvas.instance.transform, false);
        T panel = go.GetComponent<T>();
        panel.Setup(pushSelf, showParams);
        return panel;
    }
}
