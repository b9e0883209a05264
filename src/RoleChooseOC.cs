/*
 * Exposes a single public Button field and defines no behaviour.
 */
using UnityEngine;
using UnityEngine.UI; 

public class RoleChooseOC : MonoBehaviour
{
    public Button btn;
}
