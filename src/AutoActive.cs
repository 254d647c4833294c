/*
 * Hides and reshows the direct children of this object as they leave or enter a band around a
 * scroll view's clip area. Start turns the panel's view size into two world-space limits on the
 * scroll axis, using temporary marker objects placed under the scroll view. Update calls ReflashUI
 * whenever a watched position differs from the one cached at the last refresh. ReflashUI compares
 * each child's world position with the limits and toggles either the child or, when
 * m_IsControlChild is set, the child's own children. It also sends a message to each item it
 * reshows.
 */
using UnityEngine;

public class AutoActive : MonoBehaviour
{
    private const string LOG_SCOPE = "AutoActive ";

	/// <summary>
	/// Method name sent with SendMessage to an item's transform each time ReflashUI brings that
	/// item back.
	/// </summary>
	public string m_OnChildActiveCallBackFunctionName;

    private bool m_IsShowLog = false;

    public UIScrollView m_UIScrollView;
    /// <summary>
    /// When true, an item stays active and only its children are switched on and off; when false,
    /// the item object itself is switched.
    /// </summary>
    public bool m_IsControlChild = false;
    /// <summary>
    /// Number of half view sizes the band reaches on each side of the clip centre.
    /// </summary>
    private float m_Multiple = 4f;

    /// <summary>
    /// World coordinates on the scroll axis, set once in Start and not updated afterwards while the
    /// content moves.
    /// </summary>
    private float m_MinLimitPosition = 0f;
    private float m_MaxLimitPosition = 0f;

    private UIPanel m_ViewUIPanel;

    /// <summary>
    /// Position recorded at the end of ReflashUI; Update skips the refresh while the watched
    /// position equals it.
    /// </summary>
    private Vector3 m_Position = Vector3.zero;
    private Vector3 m_Temp = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        string _LOG_SCOPE = LOG_SCOPE + "Start, ";
        if(m_IsShowLog) { Debug.Log(_LOG_SCOPE); }
      
        if (m_UIScrollView == null) { Debug.LogError("m_UIScrollView == null"); return; }
        m_ViewUIPanel = m_UIScrollView.GetComponent<UIPanel>();
        if (m_ViewUIPanel == null) { Debug.LogError("m_ViewUIPanel == null"); return; }

        GameObject _MaxPosObj = new GameObject();
        _MaxPosObj.name = "_MaxPosObj";

        GameObject _MinPosObj = new GameObject();
        _MinPosObj.name = "_MinPosObj";

        float _Range = 0f;
        if (m_UIScrollView.movement == UIScrollView.Movement.Vertical)
        {
            // Example: a view height of 400 with m_Multiple 4 gives 400 / 2 * 4 = 800, so the
            // markers sit 800 local units above and below the clip offset.
            _Range = m_ViewUIPanel.GetViewSize().y / 2f * m_Multiple;

            _MaxPosObj.transform.parent = m_UIScrollView.transform;
            m_Temp.Set(m_ViewUIPanel.clipOffset.x,
                _Range + m_ViewUIPanel.clipOffset.y,
                (0f));
            _MaxPosObj.transform.localPosition = m_Temp;
            // Storing the world y lets ReflashUI compare children's world positions directly, with
            // no further conversion.
            m_MaxLimitPosition = _MaxPosObj.transform.position.y;


            _MinPosObj.transform.parent = m_UIScrollView.transform;
            m_Temp.Set(m_ViewUIPanel.clipOffset.x,
                _Range * -1f + m_ViewUIPanel.clipOffset.y,
                (0f));
            _MinPosObj.transform.localPosition = m_Temp;
            m_MinLimitPosition = _MinPosObj.transform.position.y;
        }
        else if (m_UIScrollView.movement == UIScrollView.Movement.Horizontal)
        {
            _Range = m_ViewUIPanel.GetViewSize().x / 2f * m_Multiple;

            _MaxPosObj.transform.parent = m_UIScrollView.transform;
            m_Temp.Set(m_ViewUIPanel.clipOffset.x + _Range,
                m_ViewUIPanel.clipOffset.y,
                (0f));
            _MaxPosObj.transform.localPosition = m_Temp;
            m_MaxLimitPosition = _MaxPosObj.transform.position.x;

            _MinPosObj.transform.parent = m_UIScrollView.transform;
            m_Temp.Set(m_ViewUIPanel.clipOffset.x + _Range * -1f,
                m_ViewUIPanel.clipOffset.y,
                (0f));
            _MinPosObj.transform.localPosition = m_Temp;
            m_MinLimitPosition = _MinPosObj.transform.position.x;
        }
        else
        {
            // Other movement modes leave both limits at 0, and ReflashUI returns before toggling
            // any child.
            Debug.LogWarning("Out of range , m_UIScrollView.movement:" + m_UIScrollView.movement);
            return;
        }

        // With the switch on, the markers are detached and left at the scene root; otherwise only
        // the local references are dropped.
        bool _DEBUG = false;
        if (_DEBUG)
        {
            _MinPosObj.transform.parent = null;
            _MaxPosObj.transform.parent = null;
        }
        else
        {
            _MinPosObj = null;
            _MaxPosObj = null;
        }

        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE + "_Range:" + _Range); }
        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE + "m_MaxLimitPosition:" + m_MaxLimitPosition); }
        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE + "m_MinLimitPosition:" + m_MinLimitPosition); }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_UIScrollView.transform.position == m_Position)
        {
            return;
        }

        ReflashUI();
    }

    public void ReflashUI()
    {
        if (m_UIScrollView == null  || m_ViewUIPanel == null) { return; }

        for (int _Index = 0; _Index < transform.childCount; _Index++)
        {
            Transform _ChildTransform = transform.GetChild(_Index);

            float _ChildPositionItem = 0f;
            if (m_UIScrollView.movement == UIScrollView.Movement.Vertical)
            {
                _ChildPositionItem = _ChildTransform.transform.position.y;
            }
            else if (m_UIScrollView.movement == UIScrollView.Movement.Horizontal)
            {
                _ChildPositionItem = _ChildTransform.transform.position.x;
            }
            else
            {
                return;
            }


            // Outside the band, the item or every child of it is deactivated on each refresh.
            if (_ChildPositionItem > m_MaxLimitPosition ||
                _ChildPositionItem < m_MinLimitPosition)
            {
                if(m_IsControlChild)
                {
                    for(int _Index2=0;_Index2<_ChildTransform.childCount;_Index2++)
                    {
                        var _GameObjectItem2 = _ChildTransform.GetChild(_Index2).gameObject;
                        _GameObjectItem2.SetActive(false);
                    }
                }
                else
                {
                    _ChildTransform.gameObject.SetActive(false);
                }
            }
            else
            {
                // When only children are toggled, the item itself stays active, so its first child
                // is checked as well to tell whether its children were hidden.
                if (_ChildTransform.gameObject.activeInHierarchy &&
                    !(m_IsControlChild && _ChildTransform.childCount > 0 &&
                      !_ChildTransform.GetChild(0).gameObject.activeSelf))
                {
                }
                else
                {
                    // Reached only for an in-band item that is currently hidden, so the callback
                    // fires on each return into view, not on every frame.
                    if (m_IsControlChild)
                    {
                        for (int _Index2 = 0; _Index2 < _ChildTransform.childCount; _Index2++)
                        {
                            var _GameObjectItem2 = _ChildTransform.GetChild(_Index2).gameObject;
                            _GameObjectItem2.SetActive(true);
                        }
                    }
                    else
                    {
                        _ChildTransform.gameObject.SetActive(true);
                    }

					if(m_OnChildActiveCallBackFunctionName != string.Empty)
					{
						_ChildTransform.SendMessage(m_OnChildActiveCallBackFunctionName);
					}
                }
            }
        }

        m_Position = gameObject.transform.parent.position;
    }
}
