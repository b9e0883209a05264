/*
 * Fills a scrolling role book with one RoleInBook entry per role, stopping at the role with ids 95
 * and skipping roles of type ZHU. A role is marked as won, with text built from its gentle and win
 * counts, when the list from FightOneVOneWinRoleList holds an entry with the same ids.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoleBookOC : MonoBehaviour
{
    public RectTransform contentRT;
    public Button closeBtn;
    private const float contentH = 360.0f;
    private const float rectH = 120.0f;

    // Use this for initialization
    void Start()
    {
        InitView();
    }

    private void InitView()
    {
        closeBtn.onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });
        // Assumes three entries per 120-unit row; for example, 20 roles give (20 - 5) / 3 + 1 = 6
        // rows, or 720 units, since integer division rounds down.
        float contentShowH = rectH * ((FileC.instance.jsonRoleArr.Length - 5) / 3 + 1);
        // The offset is half the difference from the 360-unit height; for 720 units that is (360 -
        // 720) / 2 = -180.
        contentRT.anchoredPosition = new Vector2(0, (contentH - contentShowH) / 2.0f);
        contentRT.sizeDelta = new Vector2(contentRT.rect.width, contentShowH);
        {
            List<DbFight> nowList = UtilityFunc.FightOneVOneWinRoleList();
            {
                bool win = false;
                for (int i = 1; i < FileC.instance.jsonRoleArr.Length; i++)
                {
                    Role role = FileC.instance.jsonRoleArr[i];
                    if (role.ids == 95)
                    {
                        break;
                    }
                    if (role.type != RoleType.ZHU)
                    {
                        string snTex = string.Empty;
                        if (nowList != null && nowList.Count > 0)
                        {
                            for (int k = 0; k < nowList.Count; k++)
                            {
                                DbFight dbFight = nowList[k];
                                if (dbFight.ids == role.ids)
                                {
                                    snTex = ((dbFight.gentle > 0 ? ("让" + dbFight.gentle + "招") : string.Empty) + "胜之，共打" + dbFight.win + "次");
                                    win = true;
                                    break;
                                }
                            }
                        }
                        AddRole(role, snTex, win);
                    }
                    // win is reset after every role so that a match for one role does not carry
                    // over to the next.
                    win = false;
                }
            }
        }
    }

    private void AddRole(Role role, string snText, bool win)
    {
        GameObject prefab = (GameObject)Resources.Load("Prefabs/RoleInBook");
        Transform tempTransform = Instantiate(prefab.transform, contentRT.transform);
        RoleInBook roleInBook = tempTransform.GetComponent<RoleInBook>();
        roleInBook.InitView(role.ids, role.name, snText, win);
    }
}
