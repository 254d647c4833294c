/*
 * Keeps an ordered list of child GameObjects taken from one parent, and shows, places or hides
 * them by index. InitChild must run first. It walks the parent's children in order and appends
 * each one, so a command's m_nObjectIndex picks the child at that position. Show activates the
 * chosen entry, sets the side of the anchor under it from the command, and moves that anchor's
 * first child to the command's x and y. Hide and HideAll only deactivate entries, and nothing is
 * ever removed from the list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Train
{
    public class BlockInputList
    {
        //----------------------------------------------------
        // Log
        //----------------------------------------------------
        const string LOG_SCOPE = "BlockInputList:";
        /// <summary>
        /// Only gates the child-count log in InitChild; the error logs are written regardless.
        /// </summary>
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
        List<GameObject> m_List = new List<GameObject>();

        /// <summary>
        /// Returns false at the first child the helper does not resolve, and children appended
        /// before that stay in the list. A second call appends after the existing entries, so the
        /// new children start at the old Count. A parent with zero children returns true with an
        /// empty list, after which every Show and Hide logs out of range.
        /// </summary>
        public bool InitChild(GameObject Obj)
        {
            string _strMethodName = LOG_SCOPE + "InitChild:";

            int _nChildCount = Obj.transform.childCount;
            if (m_IsShowLog) Debug.Log(_strMethodName + "BlockInput, _nChildCount=" + _nChildCount);

            for (int i = 0; i < _nChildCount; i++)
            {
                GameObject _Slot = UIHelper.GetChildComponentWithIndex(Obj, i);
                if (!_Slot)
                {
                    Debug.LogError(_strMethodName + "!_Slot");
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
            // Valid indices run from 0 to Count-1; with three children, for example, both 3 and -1
            // are rejected here.
            if (_nType < 0 || _nType >= m_List.Count)
            {
                Debug.LogError(_strMethodName + "out of range, _nType=" + _nType);
                return;
            }

            GameObject _Slot = m_List[_nType];
            if (_Slot == null)
            {
                Debug.LogError(_strMethodName + "_Slot=null, _nType=" + _nType);
                return;
            }

            // The slot is activated before the anchor and group lookups, so if either is missing
            // the slot stays visible at its previous place.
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
            GameObject _Group = UIHelper.GetChildComponentWithIndex(_Anchor.gameObject, 0);
            if (!_Group)
            {
                Debug.LogError(_strMethodName + "_Group is null, _nType=" + _nType);
                return;
            }

            // 位置
            UIHelper.SetUIPosition(_Group.gameObject, Argu.m_vPosition.x, Argu.m_vPosition.y);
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

            GameObject _Slot = m_List[nIndex];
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
                // Hide repeats the range and null checks, so a null entry only logs and the loop
                // carries on to the end.
                Hide(i);
            }
        }
    }
}
