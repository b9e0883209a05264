/*
 * Scripted scene that switches to "danger" music and plays one long DOTween sequence of fades, a
 * text change, a zoom and flashing sprite swaps, then starts a fight. The close button jumps
 * straight to the same end step: the "bg" music and the same GoToFight call as the final callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DuGuShuaiOC : MonoBehaviour {
    public Image man1;
    public Image man2;
    public Image man3;
    public Text snText;
    public Button closeBtn;
    
    // Start is called before the first frame update
    void Start() {
        
        closeBtn.onClick.AddListener (() => {
            UtilityFunc.PlayBgMusic("bg");
            UtilityFunc.GoToFight(new int[]{WORDS.ID_role_dugushuai2,0,0,0,0,0,0,0,0,0}, -2, -1, -1);
        });
        
        UtilityFunc.PlayBgMusic("danger");

        // The intro up to the zoom takes 6.4 s (1 + 0.2 + 2 + 0.3 + 0.1 + 1.5 + 0.3 + 1). The man3
        // flashes take about 5 s and the final fade 1 s, so the fight starts about 12.4 s after
        // Start.
        Sequence sequence = DOTween.Sequence();
        sequence.Append(man1.DOFade(1.0f, 1.0f));
        sequence.Append(snText.DOFade(1.0f, 0.2f));
        sequence.AppendInterval(2.0f);
        // The text fades out before the callback swaps its wording, so the change happens while it
        // is invisible; the fade back in is joined with the quick swap from man1 to man2.
        sequence.Append(snText.DOFade(0.0f, 0.3f)).AppendCallback (()=> {
            snText.text = UtilityFunc.StringTransform ("#xiaozi# 忍你很久了！");
        }).Append(snText.DOFade(1.0f, 0.1f)).Join(man1.DOFade(0.0f, 0.05f)).Join(man2.DOFade(1.0f, 0.05f));
        sequence.AppendInterval(1.5f);
        // InExpo makes the move to the centre and the shrink to 0.295 start slowly and finish
        // fast.
        sequence.Append(snText.DOFade(0.0f, 0.3f))
            .Append(man2.transform.DOLocalMove(new Vector3(0, 0, 0), 1.0f).SetEase(Ease.InExpo))
            .Join(man2.transform.DOScale(new Vector3(0.295f,0.295f,1.0f), 1.0f).SetEase(Ease.InExpo));
        float SceneTime = 1.00f;
        
        // Each flash raises man3 to 0.7 alpha while doubling its size over SceneTime, then snaps
        // it back to transparent and normal size in 0.01 s. After each of the first three flashes,
        // man3 and man2 get the next sprite: d3, d4, then d5.
        sequence.Append(man3.DOFade(0.7f, SceneTime))
            .Join(man3.transform.DOScale(new Vector3(2.0f, 2.0f, 1.0f), SceneTime))
            .Append(man3.DOFade(0.0f, 0.01f))
            .Join(man3.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.01f))
            .AppendCallback (()=>{
                man3.sprite = Resources.Load<Sprite>("Images/Utility/d3");
            })
            .AppendCallback (()=> {
                man2.sprite = Resources.Load<Sprite>("Images/Utility/d3");
            })
            .Append(man3.DOFade(0.7f, SceneTime))
            .Join(man3.transform.DOScale(new Vector3(2.0f, 2.0f, 1.0f), SceneTime))
            .Append(man3.DOFade(0.0f, 0.01f))
            .Join(man3.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.01f))
            .AppendCallback (()=>{
                man3.sprite = Resources.Load<Sprite>("Images/Utility/d4");
            })
            .AppendCallback (()=> {
                man2.sprite = Resources.Load<Sprite>("Images/Utility/d4");
            })
            .Append(man3.DOFade(0.7f, SceneTime))
            .Join(man3.transform.DOScale(new Vector3(2.0f, 2.0f, 1.0f), SceneTime))
            .Append(man3.DOFade(0.0f, 0.01f))
            .Join(man3.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.01f))
            .AppendCallback (()=>{
                man3.sprite = Resources.Load<Sprite>("Images/Utility/d5");
            })
            .AppendCallback (()=> {
                man2.sprite = Resources.Load<Sprite>("Images/Utility/d5");
            })
            .Append(man3.DOFade(0.7f, SceneTime))
            .Join(man3.transform.DOScale(new Vector3(2.0f, 2.0f, 1.0f), SceneTime))
            .Append(man3.DOFade(0.0f, 0.01f))
            .Join(man3.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.01f))
            .Append(man3.DOFade(0.7f, SceneTime))
            .Join(man3.transform.DOScale(new Vector3(2.0f, 2.0f, 1.0f), SceneTime))
            .AppendCallback (()=> {
                // The fifth flash is not reset; instead man3 is hidden, and man2 fades out while
                // growing to twice its size.
                man3.gameObject.SetActive(false);
            })
            .Append(man2.DOFade(0.0f, SceneTime))
            .Join(man2.transform.DOScale(new Vector3(2.0f, 2.0f, 1.0f), SceneTime))
            .AppendCallback (() => { 
                UtilityFunc.PlayBgMusic("bg");
                UtilityFunc.GoToFight(new int[]{WORDS.ID_role_dugushuai2,0,0,0,0,0,0,0,0,0}, -2, -1, -1);
            });
    }
}
