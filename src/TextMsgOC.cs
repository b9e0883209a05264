/*
 * Message popup: InitView sets the shown text and makes the close button destroy the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextMsgOC : MonoBehaviour
{
    public Text contentText;
    public Button closeBtn;

    public void InitView(string contentString)
    {
        contentText.text = contentString;

        closeBtn.onClick.AddListener(() => {
            Destroy(gameObject);
        });
    }
}
