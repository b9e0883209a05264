/*
 * Shows a dialog with a tip and an input field. Cancel destroys the dialog, while sure only
 * invokes the callback and leaves the dialog open, so the callback decides whether it closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputDialogOC : MonoBehaviour  {
    public delegate void BtnWork();
    public Text tipText;
    public InputField inputText;
    public Button cancelBtn;
    public Button sureBtn;

    public void InitView(string tipString,BtnWork sureBtnDoing){
        tipText.text = tipString;

        cancelBtn.onClick.AddListener(()=>{

            Destroy(gameObject);
        });

        sureBtn.onClick.AddListener(()=>{
            sureBtnDoing();
        });

    }

}
