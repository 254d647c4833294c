/*
 * Reads and writes single bits of an int, with bits numbered from 1 so that bit 1 is the least
 * significant bit. Both methods reject bit numbers of zero or below with an error log: GetBitValue
 * then returns false, and SetBitValue leaves the value unchanged. Trace logging is controlled by a
 * static flag that starts off.
 */
using UnityEngine;

/// \class Flags
/// \brief 處理 bit 相關事宜
/// \remarks 計算和判斷是否有某個 bit
class Flags
{
    static private bool m_bDebugLog = false;

    #region for log
        static private string LOG_SCOPE = "Flags:";
    #endregion

    #region public method
    public static bool GetBitValue( int nOrigin, int nBit )
    {
        #region for log
        string _LOG_SCOPE = LOG_SCOPE + "GetBitValue;";
        if(m_bDebugLog) 
        {
            Debug.Log(_LOG_SCOPE + "GetBitValue: nOrigin=" + nOrigin + ", nBit=" + nBit );
        }
        #endregion 

        // Bit numbers start at 1, so zero and negative numbers have no matching bit.
        if(nBit <= 0 )
        {
            #region for log
            Debug.LogError(LOG_SCOPE + "value fail, nBit=" + nBit);
            #endregion
            return false;
        }

        // bit 並不是由 LSB 開始編號, 故整個往右移 1 次
        nBit--;

        bool _bResult = false;
        // C# keeps only the low five bits of an int shift count, so bit 33 reads the same as bit
        // 1. For example, nOrigin 5 (binary 101) and nBit 3 give mask 4 and the result true.
        if((nOrigin & (1<<nBit)) != 0)
        {
            _bResult = true;
        }

        #region for log
        if(m_bDebugLog) 
        {
            Debug.Log(LOG_SCOPE + "GetBitValue: _bResult=" + _bResult );
        }
        #endregion                 

        return _bResult;
    }
    /// \brief setBit
    public static void SetBitValue( ref int nOrigin, int nBit, bool bValue )
    {
        #region for log
        string _LOG_SCOPE = LOG_SCOPE + "GetBitValue;";
        if(m_bDebugLog) 
        {
            Debug.Log(_LOG_SCOPE + "SetBitValue: nOrigin=" + nOrigin + ", nBit=" + nBit + ", bValue=" + bValue );
        }
        #endregion 

        if(nBit <= 0 )
        {
            #region for log
            Debug.LogError(LOG_SCOPE + "value fail, nBit=" + nBit);
            #endregion
            return;
        }
        
        // bit 並不是由 LSB 開始編號, 故整個往右移 1 次
        nBit--;        
        
        // Works on a copy and writes it back through ref only at the end, so a rejected bit number
        // leaves the caller's value untouched.
        int _nResult = nOrigin;
        if(bValue == true)
        {
            // The % 32 keeps the shift within an int. For example, nOrigin 5 with nBit 2 set to
            // true gives 7, and nOrigin 5 with nBit 1 set to false gives 4.
            _nResult |= (1 << (nBit % 32));
        }
        else
        {
            _nResult &= ~(1 << (nBit % 32));
        }
        nOrigin = _nResult;

        #region for log
        if(m_bDebugLog) 
        {
            Debug.Log(LOG_SCOPE + "GetBitValue: _nResult=" + _nResult );
        }
        #endregion   
    }    
    #endregion
}
