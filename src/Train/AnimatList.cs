/*
 * Maps each child of a group object to a TrainAnimatSlot and drives sprite animations from train
 * commands. After InitChild fills the list in child order, Show uses the command's m_nObjectIndex
 * to pick a slot, activates it and sets the anchor side. It then positions and optionally sizes
 * the UISprite under the anchor and finally sets the frame prefix of that sprite's
 * UISpriteAnimation. Hide and HideAll deactivate slots by index.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Train
{
	public class AnimatList {
		private const string LOG_SCOPE = "AnimatList:";
		private bool m_IsShowLog;
		
		private List<TrainAnimatSlot> m_List = new List<TrainAnimatSlot>();
		
		/// <summary>
		/// 子オブジェクトの初期化を行います
		/// </summary>
		public bool InitChild(GameObject Obj) {
			string _sScope = LOG_SCOPE + "InitChild:";
			
			int _nChildCount = Obj.transform.childCount;
			if(m_IsShowLog) {
				Debug.Log(_sScope + "Animat, _nChildCount=" + _nChildCount);
			}
			
			// A failed child ends the scan with false while earlier slots stay added; nothing
			// clears the list, so repeating the call adds each slot again.
			for(int i=0; i<_nChildCount; ++i) {
				TrainAnimatSlot _Slot = UIHelper.GetChildComponentWithIndex<TrainAnimatSlot>(Obj, i);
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
			
			TrainAnimatSlot _Slot = m_List[_nType];
			if(_Slot == null) {
				Debug.LogError(_sScope + "_Slot=null, _nType=" + _nType + ", sContent=" + Argu.m_sContent);
				return;
			}
			// The slot is activated first, so a missing anchor, sprite or animation component
			// returns with the slot already visible.
			_Slot.gameObject.SetActive(true);
			
			UIAnchor _Anchor = UIHelper.GetChildComponentWithIndex<UIAnchor>(_Slot.gameObject, 0);
			if(! _Anchor) {
				Debug.LogError(_sScope + "_Anchor is null, _nType=" + _nType);
				return;
			}
			
			_Anchor.side = Argu.m_eAnchor;
			
			UISprite _Sprite = UIHelper.GetChildComponentWithIndex<UISprite>(_Anchor.gameObject, 0);
			if(! _Sprite) {
				Debug.LogError(_sScope + "_Sprite is null, _nType=" + _nType);
				return;
			}
			
			UIHelper.SetUIPosition(_Sprite.gameObject, Argu.m_vPosition.x, Argu.m_vPosition.y);
			
			// Either positive axis enables sizing, and the other axis is then still written even
			// if it is zero or negative, negated when its mirror flag is set.
			if(Argu.m_vSize.x > 0 || Argu.m_vSize.y > 0) {
				if(Argu.m_bHorizonMirror) {
					UIHelper.SetUISizeX(_Sprite.gameObject, -1 * Argu.m_vSize.x);
				} else {
					UIHelper.SetUISizeX(_Sprite.gameObject, Argu.m_vSize.x);
				}
				
				if(Argu.m_bVerticalMirror) {
					UIHelper.SetUISizeY(_Sprite.gameObject, -1 * Argu.m_vSize.y);
				} else {
					UIHelper.SetUISizeY(_Sprite.gameObject, Argu.m_vSize.y);
				}
			}
			
			UISpriteAnimation _Animat = _Sprite.GetComponent<UISpriteAnimation>();
			if(_Animat == null) {
				Debug.LogError(_sScope + "_Animat is null, _nType=" + _nType);
				return;
			}
			
			// This is set after position and size, so a missing UISpriteAnimation leaves the
			// sprite placed and sized but still on its old prefix. NGUI's UISpriteAnimation plays
			// the atlas sprites whose names start with this prefix.
			_Animat.namePrefix = Argu.m_sPictureName;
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
			
			TrainAnimatSlot _Slot = m_List[nIndex];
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
	}
}
