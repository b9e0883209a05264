/*
 * Increments a login counter stored in PlayerPrefs and uses it to rotate which role image is
 * shown. When FileC.instance exists, it also shows that role's saying and plays its sound if the
 * roleSoundOn preference is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingOC : MonoBehaviour
{
    public Image gifImage;
    public Text wordsText;

    // Use this for initialization
    void Start()
    {
        int loginNum = PlayerPrefs.GetInt("LoginNum");
        ++loginNum;
        PlayerPrefs.SetInt("LoginNum", loginNum);
        // The counter cycles through role ids; for example, a count of 7 with WORDS.Top_role_ids
        // of 5 gives 2, and a zero remainder falls back to 1.
        int gifId = loginNum % WORDS.Top_role_ids;
        if (gifId == 0) { gifId = 1; }
        gifImage.sprite = Resources.Load("Images/Role/role" + gifId + "m", typeof(Sprite)) as Sprite;
        if (FileC.instance != null)
        {
            Role tempRole = FileC.instance.jsonRoleArr[gifId];
            wordsText.text = tempRole.saying;

            bool roleSayingSoundAvailable = UtilityFunc.BoolValueOfPref("roleSoundOn");
            if (roleSayingSoundAvailable)
            {
                UtilityFunc.PlayRoleSayingSound(tempRole.ids);
            }
        }
    }
}
