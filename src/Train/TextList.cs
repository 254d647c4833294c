/*
 * Keeps the text slots found under one parent in child order. From a train command, Show displays
 * one slot with the command's text, anchor side, position and size. InitChild must run first, and
 * it stops with false at the first child without a TrainTextSlot that passes CheckGameObject. Hide
 * and HideAll only deactivate slots, and the list never shrinks.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Train
{
    public class TextList
    {
        //----------------------------------------------------
        // Log
        //----------------------------------------------------
        const string LOG_SCOPE = "TextList:";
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
        List<TrainTextSlot> m_List = new List<TrainTextSlot>();

        /// <summary>
        /// Slots appended before a failure remain in the list. Calling again appends the same
        /// children a second time, so the new copies start at the previous Count.
        /// </summary>
        public bool InitChild(GameObject Obj)
        {
            string _strMethodName = LOG_SCOPE + "InitChild:";

            int _nChildCount = Obj.transform.childCount;
            if (m_IsShowLog) Debug.Log(_strMethodName + "text, _nChildCount=" + _nChildCount);

            for (int i = 0; i < _nChildCount; i++)
            {
                TrainTextSlot _Slot = UIHelper.GetChildComponentWithIndex<TrainTextSlot>(Obj, i);
                if (!_Slot)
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
            // The index is the slot's child position under the parent given to InitChild; anything
            // outside 0 to Count-1 is logged and ignored.
            if (_nType < 0 || _nType >= m_List.Count)
            {
                Debug.LogError(_strMethodName + "out of range, _nType=" + _nType);
                return;
            }

            TrainTextSlot _Slot = m_List[_nType];
            if (_Slot == null)
            {
                Debug.LogError(_strMethodName + "_Slot=null, _nType=" + _nType + ", sContent=" + Argu.m_sContent);
                return;
            }

            // The slot is activated before the anchor and label lookups, so a missing anchor or
            // label leaves it visible with its old text.
            _Slot.gameObject.SetActive(true);

            // 基準位置を取得
            UIAnchor _Anchor = UIHelper.GetChildComponentWithIndex<UIAnchor>(_Slot.gameObject, 0);
            if (!_Anchor)
            {
                Debug.LogError(_strMethodName + "_Anchor is null, _nType=" + _nType);
                return;
            }

            // 基準位置
            _Anchor.side = Argu.m_eAnchor;

            // position(Group)
            UILabel _Label = UIHelper.GetChildComponentWithIndex<UILabel>(_Anchor.gameObject, 0);
            // The label is the anchor's first child, not the slot's m_Label field, and text,
            // position and size are all applied to it.
            if (!_Label)
            {
                Debug.LogError(_strMethodName + "_Label is null, _nType=" + _nType);
                return;
            }

            // Only x and y of m_vPosition are used for the position.
            _Label.text = Argu.m_sContent;

            // 位置
            UIHelper.SetUIPosition(_Label.gameObject, Argu.m_vPosition.x, Argu.m_vPosition.y);
            // The int cast truncates toward zero, so a size of 120.7 by 40.2 becomes 120 by 40.
            UIHelper.SetPicUISize(_Label, (int)Argu.m_vSize.x, (int)Argu.m_vSize.y);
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

            TrainTextSlot _Slot = m_List[nIndex];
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
            for (int i = 0; i < m_List.Count; i++)
            {
                // Hide logs and skips null or out-of-range entries, so the loop always covers
                // every index.
                Hide(i);
            }
        }
    }
}
