/*
 * While the widget is held down, scrolls the first UIScrollView found under its parent by
 * ScrollValue per second, scaled by frame time.
 */
using UnityEngine;
using System.Timers;

public class ForgeScrollValue : MonoBehaviour 
{

    public float ScrollValue = 1f;
    private bool m_DoScroll = false;

    private void OnPress(bool Press)
    {
        m_DoScroll = Press;
    }

    void Update()
    {
        if (m_DoScroll)
        {
            var tScrollView = this.gameObject.transform.parent.GetComponentInChildren<UIScrollView>();
            if (tScrollView != null)
                tScrollView.Scroll(ScrollValue * Time.deltaTime);
        }
    }
}
