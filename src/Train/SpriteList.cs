/*
 * Shows atlas sprites from train commands, one TrainSpriteSlot per child of the sprite group.
 * InitChild collects the slots in child order. Show picks one by m_nObjectIndex, activates it and
 * sets the anchor side, then sets spriteName, position and optionally size on the UISprite that is
 * the anchor's first child. Hide and HideAll deactivate slots by index.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Train
{
	public class SpriteList {
		private const string LOG_SCOPE = "SpriteList:";
		private bool m_IsShowLog;
		
		/// <summary>
		/// Filled by InitChild in sibling order; the index checks in Show and Hide compare against
		/// its count.
		/// </summary>
		private List<TrainSpriteSlot> m_List = new List<TrainSpriteSlot>();
		
		/// <summary>
		/// 子オブジェクトの初期化を行います
		/// </summary>
		public bool InitChild(GameObject Obj) {
			string _sScope = LOG_SCOPE + "InitChild:";
			
			int _nChildCount = Obj.transform.childCount;
			if(m_IsShowLog) {
				Debug.Log(_sScope + "Sprite, _nChildCount=" + _nChildCount);
			}
			
			// Fails fast at the first bad child; slots added before the failure stay, and because
			// the list is never cleared a second call duplicates entries.
			for(int i=0; i<_nChildCount; ++i) {
				TrainSpriteSlot _Slot = UIHelper.GetChildComponentWithIndex<TrainSpriteSlot>(Obj, i);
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
			
			if(m_IsShowLog) {
				Debug.Log(_sScope + ", m_nObjectIndex=" + Argu.m_nObjectIndex + ", sPictureName=" + Argu.m_sPictureName + ", m_eAnchor=" + Argu.m_eAnchor + ", m_vPosition.x=" + Argu.m_vPosition.x + ", m_vPosition.y=" + Argu.m_vPosition.y);
			}
			
			int _nType = Argu.m_nObjectIndex;
			
			if(_nType < 0 || _nType >= m_List.Count) {
				Debug.LogError(_sScope + "out of range, _nType=" + _nType);
				return;
			}
			
			TrainSpriteSlot _Slot = m_List[_nType];
			if(_Slot == null) {
				Debug.LogError(_sScope + "_Slot=null, _nType=" + _nType + ", sContent=" + Argu.m_sContent);
				return;
			}
			// The slot is shown before the lookups, so an error return below leaves it active with
			// its old sprite.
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
			
			_Sprite.spriteName = Argu.m_sPictureName;
			UIHelper.SetUIPosition(_Sprite.gameObject, Argu.m_vPosition.x, Argu.m_vPosition.y);
			
			// Size is applied only when an axis is positive, through SetPicUISizeX and
			// SetPicUISizeY, which take ints. The cast truncates toward zero, so 63.7 becomes 63
			// and a mirrored 63.7 becomes -63.
			if(Argu.m_vSize.x > 0 || Argu.m_vSize.y > 0) {
				if(Argu.m_bHorizonMirror) {
					UIHelper.SetPicUISizeX(_Sprite, (int)(-1 * Argu.m_vSize.x));
				} else {
					UIHelper.SetPicUISizeX(_Sprite, (int)(Argu.m_vSize.x));
				}
				
				if(Argu.m_bVerticalMirror) {
					UIHelper.SetPicUISizeY(_Sprite, (int)(-1 * Argu.m_vSize.y));
				} else {
					UIHelper.SetPicUISizeY(_Sprite, (int)(Argu.m_vSize.y));
				}
			}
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
			
			TrainSpriteSlot _Slot = m_List[nIndex];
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
