/*
 * Sets up one falling item: its scale, a random start just above the top edge, and its sprite from
 * Images/Utility.
 */
using UnityEngine;
using UnityEngine.UI;

public class DownThingOC : MonoBehaviour {
    public Image downImg;
    private float imageSize = 40.0f;
    
    //scale  0.5-1
    public void InitView (string imgString, float scale, bool leftEnter) {

        float allW = UtilityFunc.RealScreenW();
        float allH = 1024.0f;

        gameObject.transform.localScale = new Vector3(scale, scale, 1f);

        // X ranges from -1.1 to 0.4 screen widths when entering from the left, and from -0.4 to
        // 1.1 otherwise. Y is half the 1024 height plus half the scaled image, for example 512 +
        // 15 at scale 0.75.
        gameObject.transform.localPosition = new Vector3(Random.Range(leftEnter ? -allW*1.1f : -allW*0.4f,leftEnter ? allW*0.4f : allW*1.1f),imageSize * scale / 2 + allH / 2,0.0f);
        downImg.sprite = Resources.Load<Sprite>("Images/Utility/" + imgString);
    }
}
