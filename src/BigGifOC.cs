/*
 * Plays the frames "up0" to "up11" from Resources/Images/Gif over playTime seconds, one
 * ChangeImage coroutine per frame, each starting the next, and destroys this object after the last
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BigGifOC : MonoBehaviour
{

    public Image playImg;

    public float playTime = 1.5f;

    public void UpLevelGif()
    {
        StartCoroutine(ChangeImage(playImg, 0, 12, "up"));
    }

    private IEnumerator ChangeImage(Image image, int picIndex, int picAmount, string preString)
    {
        image.sprite = Resources.Load("Images/Gif/" + preString + picIndex, typeof(Sprite)) as Sprite;

        // Each frame stays for playTime divided by the frame count: 1.5 / 12 = 0.125 seconds.
        yield return new WaitForSeconds(playTime / picAmount);

        if (picIndex == picAmount - 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            StartCoroutine(ChangeImage(image, picIndex + 1, picAmount, preString));
        }

    }

}
