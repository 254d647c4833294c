/*
 * Keeps one TrainTextureSlot per child of a group object and shows or hides those slots by index
 * for train commands. InitChild must run first to fill the slot list. Show takes a CTrainCommand
 * whose m_nObjectIndex picks a slot, activates it and sets the anchor side on the slot's first
 * child. It then passes the picture name, position and optional size to the ABUI2DSpriteRenderer
 * under that anchor. Hide and HideAll only deactivate slots.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Train
{
	public class ABSpriteList {
		private const string LOG_SCOPE = "ABSpriteList:";
		private bool m_IsShowLog;
		
		/// <summary>
		/// Slots are stored in child order, so a command's m_nObjectIndex equals the child's
		/// sibling index; the list stays empty until InitChild adds to it.
		/// </summary>
		private List<TrainTextureSlot> m_List = new List<TrainTextureSlot>();
		
		/// <summary>
		/// 子オブジェクトの初期化を行います
		/// </summary>
		public bool InitChild(GameObject Obj) {
			string _sScope = LOG_SCOPE + "InitChild:";
			
			// The scan stops at the first child without a TrainTextureSlot or whose
			// CheckGameObject fails. Slots added before that stay in the list, and the list is
			// never cleared, so a second call appends duplicates.
			int _nChildCount = Obj.transform.childCount;
			if(m_IsShowLog) {
				Debug.Log(_sScope + "Texture, _nChildCount=" + _nChildCount);
			}
			
			for(int i=0; i<_nChildCount; ++i) {
				TrainTextureSlot _Slot = UIHelper.GetChildComponentWithIndex<TrainTextureSlot>(Obj, i);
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
			
			TrainTextureSlot _Slot = m_List[_nType];
			if(_Slot == null) {
				Debug.LogError(_sScope + "_Slot=null, _nType=" + _nType + ", sContent=" + Argu.m_sContent);
				return;
			}
			// The slot is activated before the child lookups, so any early return below leaves it
			// visible with its previous settings.
			_Slot.gameObject.SetActive(true);
			
			UIAnchor _Anchor = UIHelper.GetChildComponentWithIndex<UIAnchor>(_Slot.gameObject, 0);
			if(! _Anchor) {
				Debug.LogError(_sScope + "_Anchor is null, _nType=" + _nType);
				return;
			}
			
			_Anchor.side = Argu.m_eAnchor;
			
			ABUI2DSpriteRenderer _Renderer = UIHelper.GetChildComponentWithIndex<ABUI2DSpriteRenderer>(_Anchor.gameObject, 0);
			if(! _Renderer) {
				Debug.LogError(_sScope + "_Renderer is null, _nType=" + _nType);
				return;
			}
			
			_Renderer.SpriteName = Argu.m_sPictureName;
			UIHelper.SetUIPosition(_Renderer.gameObject, Argu.m_vPosition.x, Argu.m_vPosition.y);
			
			UI2DSprite _Sprite = _Renderer.GetComponent<UI2DSprite>();
			if(! _Sprite) {
				Debug.LogError(_sScope + "_Sprite is null, _nType=" + _nType);
				return;
			}
			
			// Size is applied only when at least one axis is positive, and a mirror flag negates
			// its axis: size (100, 0) with horizontal mirror sets X to -100 and Y to 0.
			if(Argu.m_vSize.x > 0 || Argu.m_vSize.y > 0) {
				if(Argu.m_bHorizonMirror) {
					UIHelper.SetUISizeX(_Renderer.gameObject, -1 * Argu.m_vSize.x);
				} else {
					UIHelper.SetUISizeX(_Renderer.gameObject, Argu.m_vSize.x);
				}
				
				if(Argu.m_bVerticalMirror) {
					UIHelper.SetUISizeY(_Renderer.gameObject, -1 * Argu.m_vSize.y);
				} else {
					UIHelper.SetUISizeY(_Renderer.gameObject, Argu.m_vSize.y);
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
			
			TrainTextureSlot _Slot = m_List[nIndex];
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
