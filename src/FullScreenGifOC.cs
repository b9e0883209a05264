/*
 * Plays a frame animation by loading sprites named "Images/Gif/" plus the prefix plus the frame
 * index. Each frame stays on screen playTime/imageAmount seconds, so 1 s over 10 frames gives 0.1
 * s each. Each coroutine starts the next one, and after the last frame it either restarts at frame
 * 0 when looping or destroys the object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class FullScreenGifOC : MonoBehaviour {
    public Image gifImage;
    private float insistTimePerRound;
    private bool isLoop;
    // Use this for initialization
    public void InitView (string imagePreString,int imageAmount,float playTime,string playSoundName = null, bool loop = false) {

        insistTimePerRound = playTime;
        isLoop = loop;
        StartCoroutine(ChangeImage(gifImage,0,imageAmount,imagePreString));

        // Sound plays only when a name is passed; the default null plays nothing.
        if(playSoundName != null){
            UtilityFunc.PlayGameSound(playSoundName);
        }

    }

    IEnumerator ChangeImage(Image image,int picIndex,int picAmount,string preString) {
        image.sprite = Resources.Load("Images/Gif/"+preString+picIndex, typeof(Sprite)) as Sprite; 
        yield return new WaitForSeconds(insistTimePerRound/picAmount);
        //循环1次动画完成之后执行的代码　
        if(picIndex == (picAmount -1)){
            if(isLoop){
                StartCoroutine(ChangeImage(image,0,picAmount,preString));
            }else{
                Destroy(gameObject);
            }
        }else{
            StartCoroutine(ChangeImage(image,picIndex + 1,picAmount,preString));
        }

    } 
}
