/*
 * Keeps the message-button slots found under one parent, in child order, and shows, places or
 * hides one of them by index from a train command. InitChild requires every child to carry a
 * TrainMessageBtnSlot whose CheckGameObject passes, and the first failure stops it with false.
 * Show turns the slot on, sets its anchor's side, and moves the button under the anchor to the
 * command's x and y. Hide and HideAll only deactivate.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Train
{
  public class MessageBtnList
  {
  //----------------------------------------------------
  // Log
  //----------------------------------------------------
  const string LOG_SCOPE = "MessageBtnList:";
  bool m_IsShowLog = false;

  //----------------------------------------------------
  // build time
  //----------------------------------------------------

  //----------------------------------------------------
  // count
  //----------------------------------------------------

  //----------------------------------------------------
  // inspector time
  //----------------------------------------------------

  //----------------------------------------------------
  // run time
  //----------------------------------------------------

  //----------------------------------------------------
  // method
  //----------------------------------------------------
    //　UI入力可能のフォーマット
    List<TrainMessageBtnSlot> m_List = new List<TrainMessageBtnSlot>();

    /// <summary>
    /// Slots added before a failing child stay in the list, and calling again appends the children
    /// a second time after them.
    /// </summary>
    public bool InitChild(GameObject Obj)
    {
      string _strMethodName = LOG_SCOPE + "InitChild:";

      int _nChildCount = Obj.transform.childCount;
   		if (m_IsShowLog) Debug.Log(_strMethodName + "MessageBtn, _nChildCount=" + _nChildCount);

      for (int i = 0; i < _nChildCount; i++)
      {
        TrainMessageBtnSlot _Slot = UIHelper.GetChildComponentWithIndex<TrainMessageBtnSlot>(Obj, i);
       	if (! _Slot)
  		  {
   			  Debug.LogError(_strMethodName + "!_Slot");
   			  return false;
   		  }

        if (!_Slot.CheckGameObject())
        {
            return false;
        }

        m_List.Add(_Slot);
     	}

     	return true;
	  }

    ///////////////////////////////////////////////////////////////////
    //プレートのリフレッシュ
    public void Show(CTrainCommand Argu)
    {
      string _strMethodName = LOG_SCOPE + "Show:";

      int _nType = Argu.m_nObjectIndex;
      // m_nObjectIndex must be the slot's child position recorded by InitChild, within 0 to
      // Count-1.
      if (_nType < 0 || _nType >= m_List.Count)
      {
        Debug.LogError(_strMethodName + "out of range, _nType=" + _nType);
        return;
      }

      TrainMessageBtnSlot _Slot = m_List[_nType];
      if (_Slot == null)
      {
        Debug.LogError(_strMethodName + "_Slot=null, _nType=" + _nType);
        return;
      }

      // Activation comes before the anchor and button lookups, so a failed lookup leaves the slot
      // shown.
      _Slot.gameObject.SetActive(true);

     	// 基準位置を取得
     	UIAnchor _Anchor = UIHelper.GetChildComponentWithIndex<UIAnchor>(_Slot.gameObject, 0);
   		if (! _Anchor)
   		{
   			Debug.LogError(_strMethodName + "_Anchor is null, _nType=" + _nType);
   			return;
   		}

  		// 基準位置
 		_Anchor.side = Argu.m_eAnchor;

 		// position(Group)
 		UIButton _Btn = UIHelper.GetChildComponentWithIndex<UIButton>(_Anchor.gameObject, 0);
  		// The anchor's first child must be a UIButton, and its GameObject is what gets moved; only
  		// x and y of m_vPosition are used.
  		if (!_Btn)
  		{
   			Debug.LogError(_strMethodName + "_Btn is null, _nType=" + _nType);
   			return;
   		}

   		// 位置
   		UIHelper.SetUIPosition(_Btn.gameObject, Argu.m_vPosition.x, Argu.m_vPosition.y);
	  }

    ///////////////////////////////////////////////////////////////////
    public void Hide(int nIndex)
    {
      string _strMethodName = LOG_SCOPE + "Hide:";

      if (nIndex < 0 || nIndex >= m_List.Count)
      {
        Debug.LogError(_strMethodName + "out of range, nType=" + nIndex);
        return;
      }

      TrainMessageBtnSlot _Slot = m_List[nIndex];
      if (_Slot == null)
      {
        Debug.LogError(_strMethodName + "_Slot=null, nIndex=" + nIndex);
        return;
      }

      _Slot.gameObject.SetActive(false);
	  }

	///////////////////////////////////////////////////////////////////
	public void HideAll()
	{
		///////////////////////////////////////////////////////////////////
		for (int i=0; i<m_List.Count; i++)
		{
			// Out-of-range or null entries only log inside Hide, so the loop always reaches every
			// index.
			Hide(i);
		}
	}
  }
}
