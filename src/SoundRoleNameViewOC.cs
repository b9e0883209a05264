/*
 * Scrolling credits list. On Start it sizes contentRT to hold one row per entry in
 * FileC.instance.jsonCVArr plus one spare row, adds a SoundRoleName row for each entry, and then
 * scrolls the content with DOTween. The close button destroys the view.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SoundRoleNameViewOC : MonoBehaviour
{
    public RectTransform contentRT;
    public Button closeBtn;
    public Button pauseBtn;

    private float textHeight = 38;
    private float contentH = 300;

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
        // With 10 entries, maxH = 38 * 11 = 418, and the starting y is (300 - 418) / 2 = -59.
        float maxH = textHeight * (FileC.instance.jsonCVArr.Length + 1);
        contentRT.anchoredPosition = new Vector2(0, (contentH - maxH) / 2);
        contentRT.sizeDelta = new Vector2(contentRT.rect.width, maxH);
        for (int i = 0; i < FileC.instance.jsonCVArr.Length; i++)
        {
            CV cv = FileC.instance.jsonCVArr[i];
            AddCVText(cv.name, cv.cv, contentRT.transform);
        }
        ContentMoving(maxH);
    }

    private void AddCVText(string roleName, string cvName, Transform parent)
    {
        GameObject prefab = (GameObject)Resources.Load("Prefabs/SoundRoleName");
        Transform instance = Instantiate(prefab.transform, parent);
        SoundRoleNameOC soundRoleName = instance.GetComponent<SoundRoleNameOC>();
        soundRoleName.InitView(roleName, cvName);
    }

    private void ContentMoving(float height)
    {
        Sequence s = DOTween.Sequence();
        s.AppendInterval(0.5f);
        // After a 0.5 s wait, the content moves over 118 s to a local y of height/2 - 150, which
        // is 209 - 150 = 59 in the 10-entry case.
        s.Append(contentRT.DOLocalMoveY(height / 2 - (contentH / 2), 118f));
        pauseBtn.onClick.AddListener(() =>
        {
            // Pauses only this scroll. The button is removed, so it works only once.
            s.Pause();
            Destroy(pauseBtn.transform.gameObject);
        });
    }
}
