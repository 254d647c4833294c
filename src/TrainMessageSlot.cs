/*
 * Shows one message box of up to three lines, each line a label inside its own panel, with a
 * reveal animation stepped from outside. After CheckGameObject passes, InitChild must run once to
 * fill the panel and label lists in line order. UpdateMessage splits the text into lines, fills
 * the labels and resets the reveal state. Each call to MessageFadeinByChar or MessageFadeinByPixel
 * advances the reveal by Time.deltaTime times m_fFadeinSpeed, one line at a time, and returns true
 * when the reveal is done. ForceFinishFadein makes the next such call show everything and return
 * true.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrainMessageSlot : MonoBehaviour
{
    //----------------------------------------------------
    // Log
    //----------------------------------------------------
    const string LOG_SCOPE = "TrainMessageSlot:";
    /// <summary>
    /// UpdateMessage rejects text with more lines than this, and both fade methods read list
    /// indices 0 to 2.
    /// </summary>
    const int MAX_LINE = 3;
    bool m_IsShowLog = false;

    //----------------------------------------------------
    // build time
    //----------------------------------------------------
    public UIPanel m_Panel1;
    public UIPanel m_Panel2;
    public UIPanel m_Panel3;
    public UILabel m_Label1;
    public UILabel m_Label2;
    public UILabel m_Label3;

    //----------------------------------------------------
    // count
    //----------------------------------------------------
    List<UIPanel> m_PanelList = new List<UIPanel>();
    List<UILabel> m_LabelList = new List<UILabel>();

    //----------------------------------------------------
    // inspector time
    //----------------------------------------------------
    float m_fMessageOriginWidth = 720.0f;
    float m_fFadeinSpeed = 200.0f;

    //----------------------------------------------------
    // run time
    //----------------------------------------------------
    float m_fFadeinVisibleWidth = 0.0f;
    /// <summary>
    /// Index of the line being revealed; reaching MAX_LINE means the reveal has finished.
    /// </summary>
    int m_nFadeinVisibleLine = 0;
    /// <summary>
    /// Cleared only by UpdateMessage, so once it is set every fade call returns true until new text
    /// arrives.
    /// </summary>
    bool m_bForceFinishFadein = false;

    //----------------------------------------------------
    // method
    //----------------------------------------------------
    public bool CheckGameObject()
    {
        string _strMethodName = LOG_SCOPE + "CheckGameObject";
        if (m_IsShowLog) Debug.Log(_strMethodName);

        if (!m_Panel1 || !m_Panel2 || !m_Panel3
            || !m_Label1 || !m_Label2 || !m_Label3)
        {
            Debug.LogError(_strMethodName + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Must run once after CheckGameObject; it appends and does not clear.
    /// </summary>
    public void InitChild()
    {
        m_PanelList.Add(m_Panel1);
        m_PanelList.Add(m_Panel2);
        m_PanelList.Add(m_Panel3);

        m_LabelList.Add(m_Label1);
        m_LabelList.Add(m_Label2);
        m_LabelList.Add(m_Label3);
    }

    public void UpdateMessage(string sContent)
    {
        string _strMethodName = LOG_SCOPE + "UpdateMessage";
        if (m_IsShowLog) Debug.Log(_strMethodName + "sContent=" + sContent);

        // 改行コードを変換する
        string sResult = StringFunction.ReplaceNewLineChar(sContent);

        string[] _aString = StringFunction.SplitStringByChar(sResult, '\n', 0);
        if (m_IsShowLog) Debug.Log(_strMethodName + "Length=" + _aString.Length);

        // Zero pieces or more than three make it log and return, leaving the labels and fade state
        // of the previous message untouched.
        if (_aString.Length == 0 || _aString.Length > MAX_LINE)
        {
            Debug.LogError(_strMethodName + "Length fail, sContent=" + sContent);
            return;
        }

        for (int i = 0; i < MAX_LINE; i++)
        {
            if (i < _aString.Length)
            {
                m_LabelList[i].text = _aString[i];
            }
            else
            {
                // Clearing the unused labels keeps no text from a longer earlier message.
                m_LabelList[i].text = string.Empty;
            }
        }

        m_fFadeinVisibleWidth = 0.0f;
        m_nFadeinVisibleLine = 0;
        m_bForceFinishFadein = false;
    }

    public bool MessageFadeinByChar()
    {
        // In the forced case every label becomes fully opaque at full width and true is returned,
        // without touching the reveal counters.
        if(m_bForceFinishFadein)
        {
            for (int i = 0; i < MAX_LINE; i++)
            {
                UILabel _Label = m_LabelList[i];
                if (_Label == null) return false;

                _Label.alpha = 1.0f;
                _Label.width = (int)m_fMessageOriginWidth;
            }

            return true;
        }

        // フェードイン
        m_fFadeinVisibleWidth += Time.deltaTime * m_fFadeinSpeed;

        // 幅オーバー
        if (m_fFadeinVisibleWidth > m_fMessageOriginWidth)
        {
            // The overflow moves the reveal to the next line. After the third line overflows, the
            // method returns true before the label loop runs on that call.
            m_fFadeinVisibleWidth = 20f;
            m_nFadeinVisibleLine++;

            // EOF
            if (m_nFadeinVisibleLine >= MAX_LINE)
            {
                return true;
            }
        }

        for (int i = 0; i < MAX_LINE; i++)
        {
            UILabel _Label = m_LabelList[i];
            if (_Label == null) return false;

            // 現在行より少ない
            if (i < m_nFadeinVisibleLine)
            {
                // すでに表示済み
                if (_Label.alpha == 0.0f)
                {
                    _Label.alpha = 1.0f;
                    _Label.width = (int)m_fMessageOriginWidth;
                }
            }
            // 現在行
            else if (i == m_nFadeinVisibleLine)
            {
                _Label.alpha = 1.0f;
                _Label.width = (int)m_fFadeinVisibleWidth;
            }
            // 現在行より多い
            else
            {
                // 未だ非表示
                if (_Label.alpha == 1.0f)
                {
                    _Label.alpha = 0.0f;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Steps the reveal the same way as MessageFadeinByChar, but shows each line by widening its
    /// panel's clip region. A line ends at its measured text width plus 200 rather than at a fixed
    /// width.
    /// </summary>
    public bool MessageFadeinByPixel()
    {
        string _strMethodName = LOG_SCOPE + "MessageFadeinByPixel";

        if (m_bForceFinishFadein)
        {
            if (m_IsShowLog) Debug.Log(_strMethodName + "m_bForceFinishFadein");

            for (int i = 0; i < MAX_LINE; i++)
            {
                // パネル
                UIPanel _Panel = m_PanelList[i];
                if (_Panel == null) return false;

                // ラベル
                UILabel _Label = m_LabelList[i];
                if (_Label == null) return false;

                _Panel.alpha = 1.0f;

                // 最大範囲に
                Vector4 _vOldRange = _Panel.baseClipRegion;
                _vOldRange.z = m_fMessageOriginWidth * 2f;
                _Panel.baseClipRegion = _vOldRange;

                if (m_IsShowLog) Debug.Log(_strMethodName + "MessageFadeinByPixel: force restore, _vOldRange.z=" + _vOldRange.z);
            }

            return true;
        }

        float _fStringWidth = 0f;

        // When the line index is out of range the limit stays 0, so any positive step counts as
        // the end of the line.
        if (m_nFadeinVisibleLine >= 0 && m_nFadeinVisibleLine < MAX_LINE)
        {
            _fStringWidth = StringFunction.CalcStringWidth(m_LabelList[m_nFadeinVisibleLine]);
            _fStringWidth += 200f;
            if (m_IsShowLog) Debug.Log(_strMethodName + "MessageFadeinByPixel, line=" + m_nFadeinVisibleLine + ", _fStringWidth=" + _fStringWidth);
        }
        else if (m_IsShowLog) Debug.Log(_strMethodName + "MessageFadeinByPixel: fail, m_nFadeinVisibleLine=" + m_nFadeinVisibleLine);

        // フェードイン
        m_fFadeinVisibleWidth += Time.deltaTime * m_fFadeinSpeed;

        // 幅オーバー
        if (m_fFadeinVisibleWidth > _fStringWidth)
        {
            if (m_IsShowLog) Debug.Log(_strMethodName + "MessageFadeinByPixel: eol, m_fFadeinVisibleWidth=" + m_fFadeinVisibleWidth);

            m_fFadeinVisibleWidth = 20f;
            m_nFadeinVisibleLine++;

            // EOF
            if (m_nFadeinVisibleLine >= MAX_LINE)
            {
                if (m_IsShowLog) Debug.Log(_strMethodName + "MessageFadeinByPixel: eof, m_nFadeinVisibleLine=" + m_nFadeinVisibleLine);
                return true;
            }
        }

        for (int i = 0; i < MAX_LINE; i++)
        {
            // パネル
            UIPanel _Panel = m_PanelList[i];
            if (_Panel == null) return false;

            // ラベル
            UILabel _Label = m_LabelList[i];
            if (_Label == null) return false;

            if (m_IsShowLog) Debug.Log(_strMethodName + "MessageFadeinByPixel: for _nLine=" + i + ", _nLine=" + i + ", m_nFadeinVisibleLine=" + m_nFadeinVisibleLine);

            // 現在行より少ない
            if (i < m_nFadeinVisibleLine)
            {
                // すでに表示済み
                if (_Panel.alpha == 0.0f)
                {
                    if (m_IsShowLog) Debug.Log(_strMethodName + "MessageFadeinByPixel: for alpha = 0");

                    _Panel.alpha = 1.0f;

                    // 最大範囲に
                    Vector4 _vOldRange = _Panel.baseClipRegion;
                    _vOldRange.z = m_fMessageOriginWidth * 2f;
                    _Panel.baseClipRegion = _vOldRange;
                    if (m_IsShowLog) Debug.Log(_strMethodName + "MessageFadeinByPixel: restore, _vOldRange.z=" + _vOldRange.z);
                }
            }
            // 現在行
            else if (i == m_nFadeinVisibleLine)
            {
                if (m_IsShowLog) Debug.Log(_strMethodName + "MessageFadeinByPixel: for current");
                _Panel.alpha = 1.0f;

                Vector4 _vOldRange = _Panel.baseClipRegion;
                // The clip width stored is twice the revealed width; for example, a revealed width
                // of 150 sets z to 300.
                _vOldRange.z = m_fFadeinVisibleWidth * 2;
                _Panel.baseClipRegion = _vOldRange;
            }
            // 現在行より多い
            else
            {
                // 未だ非表示
                if (_Panel.alpha == 1.0f)
                {
                    _Panel.alpha = 0.0f;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// The flag takes effect on the next fade call, not at once.
    /// </summary>
    public void ForceFinishFadein()
    {
        m_bForceFinishFadein = true;
    }
}
