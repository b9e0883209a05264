/*
 * Fills one entry of a role list with its portrait, name and a second text line, tinting the
 * background translucent blue when isWin is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleInBook : MonoBehaviour
{
    public Image roleImg;
    public Text nameText;
    public Text snText;
    public Image roleBgImg;
	
    public void InitView(int roleIDs,string nameString,string snString,bool isWin)
    {
        nameText.text = nameString;
        snText.text = snString;
        if (isWin)
        {
            Color color = Color.blue;
            color.a = 0.2f;
            roleBgImg.color = color;
        }
        roleImg.sprite = Resources.Load("Images/Role/role" + roleIDs+"m", typeof(Sprite)) as Sprite;
    }
}
