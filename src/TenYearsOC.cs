/*
 * Farewell sequence started on Start. It adds a DownFly effect under itself, switches the
 * background music to "love", and runs a DOTween sequence that fades in friendImg and moves and
 * shrinks it toward the world origin. The sequence then shows each line of sayingString in turn
 * and finally reveals the close button, which restores the "bg" music and destroys the object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TenYearsOC : MonoBehaviour
{
    public Image friendImg;
    public Text snText;
    public Button closeBtn;

    string[] sayingString = { "再见了，朋友", "相遇是缘", "今天我们就要远去", "不必相送", "人生总有聚散", "唯情不变", "君子之交淡如水", "我们十年后再见！" };
    // Use this for initialization
    void Start()
    {
        InitView();
    }

    private void InitView()
    {
        Moving();
        
        GameObject prefab = (GameObject)Resources.Load("Prefabs/DownFly");
        Transform instance = Instantiate(prefab.transform, transform);
        DownFlyOC downFly = instance.GetComponent<DownFlyOC>();
        downFly.InitView(400, 0.1f);

        UtilityFunc.PlayBgMusic("love");
    }


    private void Moving()
    {
        closeBtn.onClick.AddListener(()=> {
            UtilityFunc.PlayBgMusic("bg");
            Destroy(gameObject);
        });
        // Timeline: a 2 s fade, a 2 s pause and a 4 s move-and-scale, then 4 s per line (1 s in, 2
        // s hold, 1 s out), so the 8 lines end after 40 s.
        Sequence s = DOTween.Sequence();
        s.Append(friendImg.DOFade(1, 2));
        s.AppendInterval(2f);
        s.Append(friendImg.transform.DOMove(new Vector3(0, 0, 0), 4f));
        s.Join(friendImg.transform.DOScale(new Vector3(0.25f, 0.25f, 0.25f), 4f));
        for(int i = 0; i < sayingString.Length; i++)
        {
            // Copied into a local declared inside the loop body so that each callback shows its
            // own line.
            string sayingMSg = sayingString[i];
            s.AppendCallback(()=> {
                snText.text = sayingMSg;
                
            });
            s.Append(snText.DOFade(1, 1));
            s.AppendInterval(2f);
            s.Append(snText.DOFade(0, 1));
        }
        s.AppendCallback(() =>
        {
            closeBtn.gameObject.SetActive(true);
            return;
        });

    }
}
