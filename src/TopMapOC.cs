/*
 * Map overlay whose close button, wired on Start, destroys the overlay object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TopMapOC : MonoBehaviour
{
    public Button closeBtn;

    // Use this for initialization
    void Start()
    {
        UtilitySetting();
    }

    private void UtilitySetting()
    {
        closeBtn.onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });
    }
}
