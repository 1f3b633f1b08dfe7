using UnityEngine;
using UnityEngine.UI;

public class ShareForm : MonoBehaviour
{

    public Text beatNum;

    /// <summary>
    /// The sprite rect must match the 640x1136 capture made in CaptureCamera.
    /// </summary>
    public void ScreenShot(Image shareSprite)
    {
        beatNum.text = "击败了全国" + ShareTextureControl.GetRankRate() + "%的人";
        Texture2D tex = ShareTextureControl.CreateTexture();
        shareSprite.sprite = Sprite.Create(tex, new Rect(0, 0, 640, 1136), Vector2.zero);
    }
}
