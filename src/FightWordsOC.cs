/*
 * Shows a skill-name banner that fades in, holds, fades out and then destroys itself, with each
 * phase timed as a fraction of one round. With oneRoundTime 1.0 it fades in over 0.2 s, holds 0.5
 * s, fades out over 0.2 s and is gone at 0.9 s.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine.UI;


public class FightWordsOC : MonoBehaviour {

    public Text skillName;
    public Image bgImage;
    // Use this for initialization
    public void InitView (int skillID,float oneRoundTime) {

        skillName.text = FileC.instance.jsonSkillArr[skillID].name;

        float fullTime = oneRoundTime * 0.2f;
        float insistTime =  oneRoundTime * 0.5f;
        float destroyTime = oneRoundTime * 0.2f;

        Sequence mySequence = DOTween.Sequence();
        //阶段1
        mySequence.Append(skillName.DOFade(0,fullTime).From());
        mySequence.Join(bgImage.DOFade(0,fullTime).From());
        mySequence.AppendInterval(insistTime);

        mySequence.Append(skillName.DOFade(0,destroyTime));
        mySequence.Join(bgImage.DOFade(0,destroyTime));
        mySequence.AppendCallback(() =>
            {
                Destroy(gameObject);
            });
    }

}
