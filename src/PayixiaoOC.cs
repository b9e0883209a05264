/*
 * Destroys its own game object when closeBtn is clicked, using a listener added in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PayixiaoOC : MonoBehaviour
{
    public Button closeBtn;

    // Use this for initialization
    void Start()
    {
        closeBtn.onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });
    }
}
