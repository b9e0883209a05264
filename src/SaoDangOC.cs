/*
 * Stretches LoadingImg to 50 times its x scale over workingTime seconds with a DOTween sequence,
 * then destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SaoDangOC : MonoBehaviour
{
    public Text TipText;
    public Image LoadingImg;
    
    public void InitView(float workingTime)
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(LoadingImg.transform.DOScaleX(50.0f, workingTime));
        seq.AppendCallback(() =>
        {
            Destroy(gameObject);
        });
        
    }
}
