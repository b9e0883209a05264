/*
 * Two-button dialog: InitView fills in the title and body, the left button just closes it, and the
 * right button runs the given callback before destroying the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogOC : MonoBehaviour
{
    public Text titleText;
    public Text contentText;
    public Button leftBtn;
    public Button rightBtn;
    
    public void InitView(string titleString,string contentString, BtnWork buttonDoing )
    {
        titleText.text = titleString;
        contentText.text = contentString;

        leftBtn.onClick.AddListener(() =>
        {
            Destroy(this.gameObject);
        });
        rightBtn.onClick.AddListener(() =>
        {
            buttonDoing();
            Destroy(this.gameObject);
        });
    }
    
    /// <summary>
    /// Callback type for the right button; it takes no arguments and returns nothing.
    /// </summary>
    public delegate void BtnWork ();  
}
