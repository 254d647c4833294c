/*
 * Manages the multi-line message slots under one parent and drives their reveal with one shared
 * timer. InitChild validates each TrainMessageSlot and calls its InitChild, so its line lists are
 * filled before any text is set. Show writes the command's text into the chosen slot, sets the
 * anchor side, moves the child named Group and enables the timer. Update must then be called every
 * frame. While the timer is enabled, each visible slot advances its fade-in one step, and the
 * timer is disabled once all of them report finished. ForceFinishFadein makes the next tick
 * complete every slot at once.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Train
{
    public class MessageList
    {
        //----------------------------------------------------
        // Log
        //----------------------------------------------------
        const string LOG_SCOPE = "MessageList:";
        bool m_IsShowLog = false;

        //----------------------------------------------------
        // build time
        //----------------------------------------------------

        //----------------------------------------------------
        // count
        //----------------------------------------------------
        //　UI入力可能のフォーマット
        List<TrainMessageSlot> m_List = new List<TrainMessageSlot>();

        //----------------------------------------------------
        // inspector time
        //----------------------------------------------------

        //----------------------------------------------------
        // run time
        //----------------------------------------------------
        UI.UITimer m_FadeInTimer = new UI.UITimer();
        /// <summary>
        /// Passed to UITimer.EnableTimer in Show; each slot computes its own step from
        /// Time.deltaTime and its own speed field.
        /// </summary>
        const float FADE_IN_TIMER_PER_SEC = 0.01f;
        /// <summary>
        /// Because this is const false, the tick always calls MessageFadeinByChar.
        /// MessageFadeinByPixel is reached only if this constant is changed.
        /// </summary>
        const bool m_bEnableFadeInByPixel = false;

        //----------------------------------------------------
        // property
        //----------------------------------------------------
        public static bool ENABLE_FADE_IN_BY_PIXEL { get { return m_bEnableFadeInByPixel; } }

        //----------------------------------------------------
        // method
        //----------------------------------------------------
        public bool InitChild(GameObject Obj)
        {
            string _strMethodName = LOG_SCOPE + "InitChild:";

            int _nChildCount = Obj.transform.childCount;
            if (m_IsShowLog) Debug.Log(_strMethodName + "message, _nChildCount=" + _nChildCount);

            for (int i = 0; i < _nChildCount; i++)
            {
                TrainMessageSlot _Slot = UIHelper.GetChildComponentWithIndex<TrainMessageSlot>(Obj, i);
                if (!_Slot)
                {
                    Debug.LogError(_strMethodName + "!_Slot");
                    return false;
                }

                if (!_Slot.CheckGameObject())
                {
                    return false;
                }

                // Fills the slot's panel and label lists, which UpdateMessage and both fade
                // methods index, so it must run before any Show of this slot.
                _Slot.InitChild();

                m_List.Add(_Slot);
            }

            return true;
        }

        ///////////////////////////////////////////////////////////////////
        public void Update()
        {
            // The fade advances only through these calls, once per call while the timer is
            // enabled.
            _OnTickMessageFadeinTimer();
        }

        ///////////////////////////////////////////////////////////////////
        //プレートのリフレッシュ
        public void Show(CTrainCommand Argu)
        {
            string _strMethodName = LOG_SCOPE + "Show:";

            int _nType = Argu.m_nObjectIndex;
            if (_nType < 0 || _nType >= m_List.Count)
            {
                Debug.LogError(_strMethodName + "out of range, _nType=" + _nType);
                return;
            }

            TrainMessageSlot _Slot = m_List[_nType];
            if (_Slot == null)
            {
                Debug.LogError(_strMethodName + "_Slot=null, _nType=" + _nType + ", sContent=" + Argu.m_sContent);
                return;
            }

            _Slot.gameObject.SetActive(true);
            _Slot.UpdateMessage(Argu.m_sContent);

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
            GameObject _Group = UIHelper.GetChildComponentWithName(_Anchor.gameObject, "Group");
            // The group is found by the name "Group" here, whereas the other lists take the
            // anchor's first child. Only a Show that gets past this check reaches the timer start
            // below; earlier returns leave the timer as it was.
            if (!_Group)
            {
                Debug.LogError(_strMethodName + "_Group2 is null, _nType=" + _nType);
                return;
            }

            // 位置
            UIHelper.SetUIPosition(_Group, Argu.m_vPosition.x, Argu.m_vPosition.y);

            // フェードイン開始
            m_FadeInTimer.EnableTimer(true, FADE_IN_TIMER_PER_SEC, true);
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

            TrainMessageSlot _Slot = m_List[nIndex];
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
                Hide(i);
            }
        }

        ///////////////////////////////////////////////////////////////////
        public bool IsShow()
        {
            string _strMethodName = LOG_SCOPE + "IsShow:";

            ///////////////////////////////////////////////////////////////////
            for (int i = 0; i < m_List.Count; i++)
            {
                TrainMessageSlot _Slot = m_List[i];
                if (_Slot == null)
                {
                    Debug.LogError(_strMethodName + "_Slot is null, i=" + i);
                    return false;
                }

                // Returns true as soon as any slot is active. A null entry logs and returns false
                // even if a later slot is visible.
                if (_Slot.gameObject.activeSelf == true)
                {
                    return true;
                }
            }

            return false;
        }

        //----------------------------------------------------
        // message
        //----------------------------------------------------
        void _OnTickMessageFadeinTimer()
        {
            // フェードイン
            if (m_FadeInTimer.IsEnable())
            {
                // One shared timer serves every slot, so it stops only once every visible slot
                // has finished.
                bool _bAllFinish = true;
                for (int i = 0; i < m_List.Count; i++)
                {
                    TrainMessageSlot _Slot = m_List[i];
                    // A null slot ends the tick before the disable step below, so the timer stays
                    // enabled.
                    if (_Slot == null) return;

                    // クローズしてる
                    if (_Slot.gameObject.activeSelf != true) continue;

                    bool _bFinish = false;
                    // Each call advances that slot one step and returns true once its last line is
                    // done or its force flag was set.
                    if (ENABLE_FADE_IN_BY_PIXEL) _bFinish = _Slot.MessageFadeinByPixel();
                    else _bFinish = _Slot.MessageFadeinByChar();

                    if (!_bFinish)
                    {
                        // This slot still needs more ticks, so the timer keeps running.
                        _bAllFinish = false;
                    }
                }

                // With no visible slots nothing clears _bAllFinish, so the timer is disabled on
                // the first tick.
                if (_bAllFinish)
                {
                    m_FadeInTimer.EnableTimer(false);
                }
            }
        }

        /// <summary>
        /// Does nothing unless the fade timer is running. Otherwise it sets the force flag on every
        /// slot, hidden ones included. The slots complete on the next Update tick, which then
        /// disables the timer. A null entry stops the loop and leaves later slots unflagged.
        /// </summary>
        public void ForceFinishFadein()
        {
            string _strMethodName = LOG_SCOPE + "IsShow:";
            if (! m_FadeInTimer.IsEnable()) return;

            for (int i = 0; i < m_List.Count; i++)
            {
                TrainMessageSlot _Slot = m_List[i];
                if (_Slot == null)
                {
                    Debug.LogError(_strMethodName + "_Slot is null, i=" + i);
                    return;
                }

                _Slot.ForceFinishFadein();
            }
        }
    }
}
