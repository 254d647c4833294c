/*
 * Manages message boxes built from NGUI labels, one TrainNGUIMessageSlot per child of the message
 * group. InitChild fills the slot list. Show picks a slot by m_nObjectIndex, activates it, writes
 * the command's m_sContent into its label, sets the anchor side and moves the child named Group
 * under the anchor. IsShow reports whether any slot is currently active.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Train
{
	public class NGUIMessageList {
		private const string LOG_SCOPE = "NGUIMessageList:";
		private bool m_IsShowLog;

		private List<TrainNGUIMessageSlot> m_List = new List<TrainNGUIMessageSlot>();
		
		/// <summary>
		/// 子オブジェクトの初期化を行います
		/// </summary>
		public bool InitChild(GameObject Obj) {
			string _sScope = LOG_SCOPE + "InitChild:";
			
			int _nChildCount = Obj.transform.childCount;
			if(m_IsShowLog) {
				Debug.Log(_sScope + "message, _nChildCount=" + _nChildCount);
			}
			
			// The first child without a TrainNGUIMessageSlot or failing CheckGameObject ends the
			// scan with false; slots already added remain, and repeated calls append them again.
			for(int i=0; i<_nChildCount; ++i) {
				TrainNGUIMessageSlot _Slot = UIHelper.GetChildComponentWithIndex<TrainNGUIMessageSlot>(Obj, i);
				if(!_Slot) {
					Debug.LogError(_sScope + "!_Slot");
					return false;
				}
				
				if(!_Slot.CheckGameObject()) {
					return false;
				}
				
				m_List.Add(_Slot);
			}
			
			return true;
		}
		
		///<summary>
		/// 更新処理
		///</summary>
		public void Update() {
		}
		
		/// <summary>
		/// 表示を行います
		/// </summary>
		public void Show(CTrainCommand Argu) {
			string _sScope = LOG_SCOPE + "Show:";
			
			int _nType = Argu.m_nObjectIndex;
			
			if(_nType < 0 || _nType >= m_List.Count) {
				Debug.LogError(_sScope + "out of range, _nType=" + _nType);
				return;
			}
			
			TrainNGUIMessageSlot _Slot = m_List[_nType];
			if(_Slot == null) {
				Debug.LogError(_sScope + "_Slot=null, _nType=" + _nType + ", sContent=" + Argu.m_sContent);
				return;
			}
			_Slot.gameObject.SetActive(true);
			// The text is set right after activation and before the anchor checks, so it is shown
			// even if the anchor or Group lookup fails below.
			_Slot.m_Label.text = Argu.m_sContent;
			
			UIAnchor _Anchor = UIHelper.GetChildComponentWithIndex<UIAnchor>(_Slot.gameObject, 0);
			if(! _Anchor) {
				Debug.LogError(_sScope + "_Anchor is null, _nType=" + _nType);
				return;
			}
			
			_Anchor.side = Argu.m_eAnchor;
			
			// This child is found by the name Group rather than by index, so renaming it stops
			// positioning from working.
			GameObject _Group2 = UIHelper.GetChildComponentWithName(_Anchor.gameObject, "Group");
			if(!_Group2) {
				Debug.LogError(_sScope + "_Group2 is null, _nType=" + _nType);
				return;
			}
			
			UIHelper.SetUIPosition(_Group2, Argu.m_vPosition.x, Argu.m_vPosition.y);
		}
		
		/// <summary>
		/// 非表示を行います
		/// </summary>
		public void Hide(int nIndex) {
			string _sScope = LOG_SCOPE + "Hide:";
			
			if(nIndex < 0 || nIndex >= m_List.Count) {
				Debug.LogError(_sScope + "out of range, nType=" + nIndex);
				return;
			}
			
			TrainNGUIMessageSlot _Slot = m_List[nIndex];
			if(_Slot == null) {
				Debug.LogError(_sScope + "_Slot=null, nIndex=" + nIndex);
				return;
			}
			_Slot.gameObject.SetActive(false);
		}
		
		/// <summary>
		/// すべて非表示を行います
		/// </summary>
		public void HideAll() {
			for(int i=0; i<m_List.Count; ++i) {
				Hide(i);
			}
		}
		
		public bool IsShow() {
			string _sScope = LOG_SCOPE + "IsShow:";
			
			// Returns true at the first active slot. A null slot met before any active one ends
			// the scan with false, and an empty list also gives false.
			for(int i=0; i<m_List.Count; ++i) {
				TrainNGUIMessageSlot _Slot = m_List[i];
				
				if(_Slot == null) {
					Debug.LogError(_sScope + "_Slot is null, i=" + i);
					return false;
				}
				
				if(_Slot.gameObject.activeSelf) {
					return true;
				}
			}
			
			return false;
		}
	}
}
