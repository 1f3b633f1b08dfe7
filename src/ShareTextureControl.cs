/*
 * Builds the score-sharing image off screen. Awake registers the instance and gives
 * ShareTextureGrid its prefab, parent and cell spacing before resetting it to Grid.Size.
 * CreateTexture refreshes that grid, fills the texts and renders this object's camera into a
 * 640×1136 texture, which is also saved as a PNG whose path goes into Global.ShareImageName.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShareTextureControl : MonoBehaviour
{
    public GameObject ShareTextureGridPrefab;
    public Transform ShareTextureGridParent;
    private Camera TextureCamera = null;

    public Text Score;
    public Text Pecent;
    public Text Slogan;

    public static ShareTextureControl instance = null;

    void Awake()
    {
        instance = this;
        TextureCamera = this.GetComponent<Camera>();
        ShareTextureGrid.PREFAB = ShareTextureGridPrefab;
        ShareTextureGrid.Parent = ShareTextureGridParent;
        // Cell spacing is the prefab's rect size times its world scale, stretched by 1.1 across
        // and squeezed to 0.85 down; these statics are all set before Reset runs.
        ShareTextureGrid.W = ShareTextureGridPrefab.GetComponent<RectTransform>().sizeDelta.x * ShareTextureGridPrefab.transform.lossyScale.x * 1.1f;
        ShareTextureGrid.H = ShareTextureGridPrefab.GetComponent<RectTransform>().sizeDelta.y * ShareTextureGridPrefab.transform.lossyScale.y * 0.85f;

        ShareTextureGrid.Reset(Grid.Size);
    }

    /// <summary>
    /// The mapping is piecewise linear and meets at each bound: the rate reaches 0.10 at 100, 0.61
    /// at 3000, 0.80 at 10000, 0.95 at 20000 and 0.99 at 30000. For example, 1500 gives 1500 × 0.51
    /// / 3000 + 0.10 = 0.355, returned as 35.
    /// </summary>
    public static int GetRankRate()
    {
        int score = Global.Score;
        float rate = 0.01f;
        if (score <= 10)
        {
            rate = 0.01f;
        }
        else if (score <= 100)
        {
            rate = score * 0.09f / 100 + 0.01f;
        }
        else if (score <= 3000)
        {
            rate = score * 0.51f / 3000 + 0.10f;
        }
        else if (score <= 10000)
        {
            rate = score * 0.19f / 10000 + 0.61f;
        }
        else if (score <= 20000)
        {
            rate = score * 0.15f / 20000 + 0.8f;
        }
        else if (score <= 30000)
        {
            rate = score * 0.04f / 30000 + 0.95f;
        }
        else
        {
            rate = 0.99f;
        }

        // Truncates the percent and keeps it within 1 to 99.
        return Mathf.Clamp((int)(rate * 100), 1, 99);
    }

    public static Texture2D CreateTexture()
    {
        // Needs Awake to have set instance. The grid and texts are filled before rendering so that
        // they appear in the capture.
        ShareTextureGrid.Refresh();
        instance.Score.text = Global.Score.ToString();
        instance.Pecent.text = Global.Rate + "%";

        // The integer Range excludes 10, so i is 0 to 9, and 0 takes the default slogan, giving
        // ten equally likely slogans.
        int i = UnityEngine.Random.Range(0, 10);
        switch (i)
        {
            default:
                instance.Slogan.text = "等您来挑战！";
                break;
            case 1:
                instance.Slogan.text = "根本停不下来！";
                break;
            case 2:
                instance.Slogan.text = "这游戏有剧毒！";
                break;
            case 3:
                instance.Slogan.text = "less is more！";
                break;
            case 4:
                instance.Slogan.text = "玩到地老天荒！";
                break;
            case 5:
                instance.Slogan.text = "简直爱不释手！";
                break;
            case 6:
                instance.Slogan.text = "简直丧心病狂！";
                break;
            case 7:
                instance.Slogan.text = "简直欲罢不能！";
                break;
            case 8:
                instance.Slogan.text = "简直引入歧途！";
                break;
            case 9:
                instance.Slogan.text = "一生二 二生三\n三生万物！";
                break;
        }

        return instance.CaptureCamera();
    }

    /// <summary>
    /// Renders the camera into its target texture and makes that texture active so ReadPixels
    /// copies its bottom-left 640×1136 pixels, then clears the active target.
    /// </summary>
    Texture2D CaptureCamera()
    {
        RenderTexture currentRT = TextureCamera.targetTexture;
        Rect rect = new Rect(0, 0, 640, 1136);
        TextureCamera.Render();

        RenderTexture.active = currentRT;

        Texture2D screenShotTexture = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenShotTexture.ReadPixels(rect, 0, 0);
        screenShotTexture.Apply();
        RenderTexture.active = null;

        byte[] bytes = screenShotTexture.EncodeToPNG();
        int timeStamp = DateTimeToUnixTimestamp(DateTime.Now);
        // The timestamp in the name gives each capture its own file.
        Global.ShareImageName = Application.persistentDataPath + "/ShareTexture." + timeStamp.ToString() + ".png";
        System.IO.File.WriteAllBytes(Global.ShareImageName, bytes);
        Debug.Log(string.Format("截屏了一张照片: {0}", Global.ShareImageName));

        return screenShotTexture;
    }

    /// <summary>
    /// The epoch takes the input's Kind, so DateTime.Now is measured from the epoch in local time.
    /// Convert.ToInt32 rounds the seconds and throws OverflowException outside the int range.
    /// </summary>
    public static int DateTimeToUnixTimestamp(DateTime dateTime)
    {
        var start = new DateTime(1970, 1, 1, 0, 0, 0, dateTime.Kind);
        return Convert.ToInt32((dateTime - start).TotalSeconds);
    }
}
