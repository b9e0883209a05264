/*
 * Shows a sprite with a sound, pulses its scale between 1 and 1.4 ten times at 0.18 s per step
 * (3.6 s in all), and destroys the object afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FullScreenMovieOC : MonoBehaviour {
    public Image movingImg;
    // Use this for initialization

    public void InitView(string imgString,string gameSoundString){
        movingImg.sprite = Resources.Load<Sprite>("Images/Utility/"+imgString);
        UtilityFunc.PlayGameSound(gameSoundString);

        float oneHitTime = 0.18f;
        Sequence mySequence1 = DOTween.Sequence();
        //阶段1
        for(int i = 0;i < 10;i++){
            mySequence1.Append(movingImg.transform.DOScale(new Vector3(1.4f,1.4f),oneHitTime));
            mySequence1.Append(movingImg.transform.DOScale(new Vector3(1,1),oneHitTime));
        }
        // Join attaches to the last appended tween, so the fade runs during the final shrink only.
        mySequence1.Join(movingImg.DOFade(0,oneHitTime));
        mySequence1.AppendCallback(()=>{
            Destroy(gameObject);
        });        
    }
}
