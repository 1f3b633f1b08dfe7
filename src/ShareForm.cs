/*
 * Fills the share panel with the rank-rate text and a freshly captured share image, shown as a
 * sprite in the given Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareForm : MonoBehaviour
{

    public Text beatNum;
    // The last capture, released when the next one replaces it
    private Sprite shot;

    public void ScreenShot(Image shareSprite)
    {
        beatNum.text = "击败了全国" + ShareTextureControl.GetRankRate() + "%的人";
        Texture2D tex = ShareTextureControl.CreateTexture();
        if (shot != null)
        {
            Destroy(shot.texture);
            Destroy(shot);
        }
        // The rect matches the 640×1136 texture that CreateTexture returns, with the pivot at the
        // bottom-left corner.
        shot = Sprite.Create(tex, new Rect(0, 0, 640, 1136), Vector2.zero);
        shareSprite.sprite = shot;
    }
}
