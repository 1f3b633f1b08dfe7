/*
 * Base for UI panels: UIManager calls Setup, which names the object, runs OnInit once and then
 * OnOpen with the show parameters. HideSelf runs OnClose with the saved pushSelf flag and destroys
 * the object. Static helpers find descendants by name and bind buttons and atlas sprites.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Base of the panels that UIManager creates
public class PanelLogic : MonoBehaviour
{
    public string panelName;
    bool pushSelf;

    public PanelLogic(string name)
    {
        panelName = name;
    }

    // UIManager's part: init once, then open with the params
    public void Setup(bool pushSelf, object[] showParams)
    {
        this.pushSelf = pushSelf;
        gameObject.name = panelName;
        // OnInit precedes OnOpen so bindings exist before the first open.
        OnInit();
        OnOpen(showParams);
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnOpen(params object[] showParams)
    {
        Open(showParams);
    }

    protected virtual void OnClose(bool pushSelf)
    {
    }

    public void Open(params object[] showParams)
    {
        gameObject.SetActive(true);
    }

    public void HideSelf()
    {
        OnClose(pushSelf);
        Destroy(gameObject);
    }

    // Searches all descendants, inactive ones too
    public static GameObject FindChild(GameObject parent, string name)
    {
        return parent.FindChild(name);
    }

    public static T FindChild<T>(GameObject parent, string name) where T : Component
    {
        // The child must exist: a missing name gives null, and GetComponent on it throws.
        return parent.FindChild(name).GetComponent<T>();
    }

    // The action becomes the button's only listener
    public static void BindButton(Button button, UnityAction action)
    {
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(action);
    }

    public void BindButton(string childName, UnityAction action)
    {
        BindButton(FindChild<Button>(gameObject, childName), action);
    }

    public static void BindAtlasSpriteFitSize(UGUISprite image, Dictionary<string, Sprite> atlas, string spriteName)
    {
        // The name must be in the atlas, else the lookup throws; the image takes the sprite's
        // pixel size, e.g. a 64x48 sprite sets sizeDelta to (64, 48).
        Sprite sprite = atlas[spriteName];
        image.sprite = sprite;
        (image.transform as RectTransform).sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
    }
}
