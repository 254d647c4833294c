/*
 * Places ChildGameObject through UIHelper on enable and hides it through UIHelper on disable.
 */
using UnityEngine;

public class TogglePosition : MonoBehaviour
{
    public GameObject ChildGameObject = null;

    void OnEnable()
    {
        UIHelper.SetPosition(gameObject, ChildGameObject);
    }

    void OnDisable()
    {
        UIHelper.UsePositionHideUI(ChildGameObject);
    }
}
