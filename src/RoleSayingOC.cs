/*
 * Shows a random line from a role's sayings with its voice sound, waits 1.5 seconds, fades text
 * and background over 0.5 seconds, then destroys itself.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using UnityEngine.UI;
using DG.Tweening;

public class RoleSayingOC : MonoBehaviour
{
    public Text sayingText;
    public Image BgImg;

    public void InitView(int roleID)
    {
        Role role = FileC.instance.jsonRoleArr[roleID];
        string[] sayArr= UtilityFunc.StringToStringArray(role.saying);
        // The int overload of Random.Range excludes its upper bound, so any saying may be picked.
        int ran = Random.Range(0, sayArr.Length);
        sayingText.text = sayArr[ran];
        UtilityFunc.PlayRoleSayingSound(roleID);
        var sequence=DOTween.Sequence();
        sequence.AppendInterval(1.5f);
        sequence.Append(sayingText.DOFade(0, 0.5f));
        // Join runs the background fade alongside the text fade rather than after it.
        sequence.Join(BgImg.DOFade(0, 0.5f));
        sequence.AppendCallback(() => {
            Destroy(gameObject);
        });
    }
}
