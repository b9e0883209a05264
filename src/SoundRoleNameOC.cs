/*
 * Fills one credits row with a role name and the CV name passed in.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundRoleNameOC : MonoBehaviour
{
    public Text gameRoleNameText;
    public Text soundRoleNameText;

    public void InitView(string roleName, string CVName)
    {
        gameRoleNameText.text = roleName;
        soundRoleNameText.text = CVName;
    }
  
}
