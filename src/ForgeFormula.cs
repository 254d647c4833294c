/*
 * Converts a forge result enum to the integer sent to the server. Numeric values 0 to 5 become 1
 * to 6, EFR_ABORT becomes 0, and any other value logs an error and returns -1.
 */
using UnityEngine;

/// \class ForgeFormula
/// \brief 鍛造公式相關
public class ForgeFormula 
{
    private const string LOG_SCOPE = "ForgeFormula:";  

    public static int TransPerfectToServerValue( EForgeResult eValue )
    {
        string _LOG_SCOPE = LOG_SCOPE + "TransPerfectToServerValue:";

        int nValue = 0;

        if( (int)eValue >= 0 && (int)eValue <= 5 )
        {
            nValue = (int)eValue + 1;
            return nValue;
        }

        if( eValue == EForgeResult.EFR_ABORT )
        {
            return 0;
        }

        Debug.LogError( _LOG_SCOPE + "out of range, eValue" + eValue.ToString() );
        return -1;
    }
}
