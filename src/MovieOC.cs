/*
 * Plays an ending cutscene: two captions fade in and out, then six images cycle with
 * fade-and-zoom, and the object destroys itself. A DOTween sequence drives the fades and scaling
 * while the ChangeImg coroutine swaps sprites on a matching timer. Background music is stopped
 * after the first caption and resumed at the end only if bgMusicOn is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MovieOC : MonoBehaviour
{
    public Image movingImg;
    public Image baseImg;
    public Text snText;

    // Use this for initialization
    void Start()
    {
        snText.text = "一切都结束了吗？";
        float textInTime = 0.5f;
        float textShowingTime = 1.0f;
        float imgChangeTime = 1.5f;
        float imgInOutTime = 0.5f;
        float MovieAllTime = imgChangeTime * 6;
        float bufferTime = 1.0f;
        // The first swap waits 4 × 0.5 + 2 × 1.0 + 0.5 + 1.0 = 5.5 s, the time taken by both
        // captions, the image fade-in and the buffer; later swaps come every 1.5 s.
        StartCoroutine(ChangeImg(imgChangeTime, 1, 6, textInTime * 4 + textShowingTime * 2 + imgInOutTime + bufferTime));
        Sequence s = DOTween.Sequence();

        s.Append(snText.DOFade(1, textInTime));
        s.AppendCallback(FileC.instance.bgMusic.Stop);
        s.AppendInterval(textShowingTime);
        s.Append(snText.DOFade(0, textInTime));
        s.AppendCallback(() =>
        {
            snText.text = "也许只是刚刚开始！";
        });
        s.Append(snText.DOFade(1, textInTime));
        s.AppendInterval(textShowingTime);
        s.Append(snText.DOFade(0, textInTime));
        s.AppendCallback(() =>
        {
            // The game sound started here is stopped in the final callback, when the background
            // music resumes if its switch is on.
            UtilityFunc.PlayGameSoundWithConfig("aaa", 0.1f);
        });
        s.Append(movingImg.DOFade(1, imgInOutTime));
        s.Join(baseImg.DOFade(1, imgInOutTime));
        s.AppendInterval(bufferTime);
        // Five cycles, each fading the image out while doubling its scale over 1.5 s, then
        // snapping it back to opaque at scale 1 in 0.01 s.
        for (int i = 1; i <= 5; i++)
        {
            s.Append(movingImg.DOFade(0, imgChangeTime));
            s.Join(movingImg.transform.DOScale(2.0f, imgChangeTime));
            s.Append(movingImg.DOFade(1, 0.01f));
            s.Join(movingImg.transform.DOScale(1.0f, 0.01f));
        }
        s.Append(movingImg.transform.DOScale(1.5f, 2.0f));
        s.Join(baseImg.DOFade(0, 0.01f));
        s.AppendInterval(1.0f);
        s.Append(movingImg.DOFade(0, 1.0f));
        s.AppendCallback(() =>
        {
            if (UtilityFunc.BoolValueOfPref("bgMusicOn"))
            {
                FileC.instance.bgMusic.Play();
            }
            FileC.instance.gameSound.Stop();
            // Destroying the object also ends the sequence's targets; the background music stopped
            // earlier is restarted just before when its switch is on.
            Destroy(gameObject);
        });
    }

    private IEnumerator ChangeImg(float oneTime, int imgIndex, int imgAmount, float textTime)
    {
        // Only the first call waits for the captions; with imgAmount 6, sprites m2 to m6 load, and
        // the call with index 6 just waits and ends.
        float waitTime = imgIndex == 1 ? textTime : oneTime;
        Debug.Log(waitTime.ToString());
        yield return new WaitForSeconds(waitTime);
        if (imgIndex < imgAmount)
        {
            Debug.Log(imgIndex.ToString());
            movingImg.sprite = Resources.Load<Sprite>("Images/Utility/m" + (imgIndex + 1));
            baseImg.sprite = Resources.Load<Sprite>("Images/Utility/m" + (imgIndex + 1));
            StartCoroutine(ChangeImg(oneTime, imgIndex + 1, imgAmount, textTime));
        }
    }
}
