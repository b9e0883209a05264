/*
 * Pops up tip text with the given color. It rises 0.3 world units in 0.1 s, fades in over 0.1 s
 * and holds 0.3 s. It then rises another 0.3 units while fading out over 0.3 s, and the object
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RoleAddTextOC : MonoBehaviour
{
    public void initView(string tipString, Color textColor)
    {
        Text snText = gameObject.GetComponent<Text>();
        snText.text = tipString;
        snText.color = textColor;

        float oneTime = 0.1f;
        float zantingTime = 0.3f;
        float upDistance = 0.3f;
        float upMoveY = 0.0f;
        upMoveY = snText.transform.position.y;
        Sequence s = DOTween.Sequence();
        s.Append(snText.transform.DOMoveY(upMoveY + upDistance, oneTime));
        s.Append(snText.DOFade(1, oneTime));
        s.AppendInterval(zantingTime);
        s.Append(snText.transform.DOMoveY(upMoveY + upDistance * 2, oneTime * 3));
        s.Join(snText.DOFade(0, oneTime * 3));
        s.AppendCallback(() =>
        {
            Destroy(gameObject);
        });
    }
}
