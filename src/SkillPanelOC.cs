/*
 * Wires the run button on Start: it loads the "Map" scene when UtilityC.instance.prePlace is zero
 * or more, and the "JiangHu" scene when it is negative.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SkillPanelOC : MonoBehaviour
{
    public Button runBtn;
    public Button gentleBtn;

    // Use this for initialization
    void Start()
    {
        UtilityWork();
    }

    private void UtilityWork()
    {
        runBtn.onClick.AddListener(() =>
        {
            if(UtilityC.instance.prePlace >= 0)
            {
                SceneManager.LoadScene("Map");
            }
            else
            {
                SceneManager.LoadScene("JiangHu");
            }
        });
    }

  
}
