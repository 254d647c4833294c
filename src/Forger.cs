/*
 * Turns forging materials into weapon quality totals. ForgeResult keeps one signed total per
 * quality type, and adding or removing a material applies both its table attributes and its
 * dynamic enhancement attributes. Forger collects ForgeResults and sums them into one ForgeQuality
 * per type, flooring negative totals at zero. It then sorts these by value, highest first.
 * WeaponID reads that order: the top quality sets the weapon class and stars, and a following one
 * sets the prefix. Callers add results first and then call GenerateWeaponID, which recomputes the
 * sums before the sort.
 */
using UnityEngine;
using System;

using System.Collections;
using System.Collections.Generic;

public class ForgeQuality
{
    public const int WEAPON_CLASS_MAX = 11;
    public const int PREFIX_CLASS_MAX = 10;

    /// <summary>
    /// Least star count at which a quality yields a nonzero classify value.
    /// </summary>
    public const int VALUE_TO_CLASSIFY_MIN_STAR = 2;

    public EForgeQualityType QualityType;
    /// <summary>
    /// The summed total for QualityType. Forger keeps it at zero or above after each result is
    /// added.
    /// </summary>
    public int Value = 0;

    public ForgeQuality( EForgeQualityType Type )
    {
        QualityType = Type;
    }

    /// <summary>
    /// Copies the type as well as the value, because sorting reorders Forger's list and a slot can
    /// hold a different type in each Forger.
    /// </summary>
    public void CopyData( ForgeQuality SourceData )
    {
        QualityType = SourceData.QualityType;
        Value       = SourceData.Value;
    }

    /// <summary>
    /// Returns the type index plus one, so 0 means no classify. For example, type index 2 with
    /// Value 15 has prefix star 4 and so returns 3.
    /// </summary>
    public int GetPrefixClassify()
    {
        if( GetPrefixStar() >= VALUE_TO_CLASSIFY_MIN_STAR )
        {
            return (int)( QualityType + 1 );
        }

        return 0;
    }

    public int GetWeaponClassify()
    {
        if( GetWeaponStar() >= VALUE_TO_CLASSIFY_MIN_STAR )
        {
            return (int)( QualityType + 1 );            
        }
        
        return 0;
    }

    public int GetPrefixStar()
    {
        int _TEMP = Value;
        int _Result = 0;

        // Prefix stars rise in steps of two per ten points, so they are always even. Values below
        // 5 give 0, 5 to 14 give 2, and 15 to 24 give 4. The clamp caps the result at 10, which is
        // first reached at Value 45.
        _Result = _TEMP - 5 >= 0 ? ( _TEMP - 5 ) / PREFIX_CLASS_MAX * 2 + 2 : 0;
        _Result = Mathf.Clamp( _Result, 0, PREFIX_CLASS_MAX );  

        return _Result;
    }

    public int GetWeaponStar()
    {
        return Mathf.Clamp( GetWeaponStarNoClamp(), 0, WEAPON_CLASS_MAX );        
    }

    public int GetWeaponStarNoClamp()
    {

        int _Result = 0;
        int _TEMP = Value;

        // One star for any positive value, plus one per five points. Values 1 to 4 give 1, 5 to 9
        // give 2, and 10 gives 3. Zero or negative gives 0. The clamped form reaches its cap of 11
        // at Value 50.
        _Result = _TEMP > 0 ? 1 + _TEMP / 5 : 0;

        return _Result;
    }
}

public class ForgeResult
{
    /// <summary>
    /// Indexed by the EForgeQualityType value cast to int. The constructor fills EFQT_MAX zeros, so
    /// every type below EFQT_MAX has a slot.
    /// </summary>
    private List<int> m_Qualities;

    public ForgeResult()
    {
        m_Qualities = new List<int>();

        const int Count = (int)EForgeQualityType.EFQT_MAX;
        for ( int i=0; i<Count; ++i )
        {
            m_Qualities.Add( 0 );
        }
    }

    /// <summary>
    /// Zeroes the totals but keeps the list size, so indexing by type still works.
    /// </summary>
    public void Clear()
    {
        const int Count = (int)EForgeQualityType.EFQT_MAX;
        for ( int i=0; i<Count; ++i )
        {
            m_Qualities[i] = 0;
        }
    }

    public void AddMaterial( int MaterialID )
    {
        AddScaleAttribByTable( MaterialID, 1 );
        AddScaleAttribByEnhance( MaterialID, 1 );
    }

    /// <summary>
    /// Applies the same sources as AddMaterial with scale -1. Adding and then removing one id
    /// cancels out only if the table and dynamic values are the same both times.
    /// </summary>
    public void MinusMaterial( int MaterialID )
    {
        AddScaleAttribByTable( MaterialID, -1 );
        AddScaleAttribByEnhance( MaterialID, -1 );
    }

    void AddScaleAttribByTable( int MaterialID, int Scale )
    {
        EntityLibrary.MaterialTemplate _MaterialTemplate;
        _MaterialTemplate = EntityLibrary.TableManager.GetMaterialTemplate((uint)MaterialID );
        // An unknown id skips only the table part. AddMaterial and MinusMaterial still apply the
        // enhancement part afterwards.
        if( _MaterialTemplate == null )
        {
            Debug.LogError( "ForgeResult.AddByMaterialID  fail, material id not found , id = " + MaterialID );
            return;
        }

        // Only the eight types named here receive table values. Any other type index gets nothing
        // from the template.
        AddValue( EForgeQualityType.EFQT_HARDNESS,      (int)_MaterialTemplate.Hardness     * Scale );
        AddValue( EForgeQualityType.EFQT_KEEN,          (int)_MaterialTemplate.Keen         * Scale );
        AddValue( EForgeQualityType.EFQT_DESTRUCTIVE,   (int)_MaterialTemplate.Destructive  * Scale );
        AddValue( EForgeQualityType.EFQT_MAG,           (int)_MaterialTemplate.Mag          * Scale );
        AddValue( EForgeQualityType.EFQT_GOOD,          (int)_MaterialTemplate.Good         * Scale );
        AddValue( EForgeQualityType.EFQT_EVIL,          (int)_MaterialTemplate.Evil         * Scale );
        AddValue( EForgeQualityType.EFQT_LUXURY,        (int)_MaterialTemplate.Luxury       * Scale );
        AddValue( EForgeQualityType.EFQT_LEGENDRY,      (int)_MaterialTemplate.Legendry     * Scale );
    }

    void AddScaleAttribByEnhance( int nMaterialID, int Scale )
    {
        for( int i=0; i<(int)EForgeQualityType.EFQT_MAX; ++i )
        {
            EForgeQualityType eType = (EForgeQualityType)i;

            // Queries the dynamic attribute for every type index below EFQT_MAX, so unlike the
            // table step it covers all slots.
            int nValue = MaterialManager.Instance.GetMaterialAttribForDynamic( (uint)nMaterialID, eType );

            AddValue( eType, nValue * Scale );
        }
    }

    /// <summary>
    /// Adds the same amount to each of the eight named types.
    /// </summary>
    public void AddAllAttrib( int nAddCount )
    {
        AddValue( EForgeQualityType.EFQT_HARDNESS,      nAddCount );
        AddValue( EForgeQualityType.EFQT_KEEN,          nAddCount );
        AddValue( EForgeQualityType.EFQT_DESTRUCTIVE,   nAddCount );
        AddValue( EForgeQualityType.EFQT_MAG,           nAddCount );
        AddValue( EForgeQualityType.EFQT_GOOD,          nAddCount );
        AddValue( EForgeQualityType.EFQT_EVIL,          nAddCount );
        AddValue( EForgeQualityType.EFQT_LUXURY,        nAddCount );
        AddValue( EForgeQualityType.EFQT_LEGENDRY,      nAddCount );
    }

    /// <summary>
    /// Adds the source totals type by type. On a fresh zeroed instance this gives an independent
    /// copy, which is how Forger.CopyData duplicates results.
    /// </summary>
    public void AddAllAttrib( ForgeResult SourceData )
    {
        for( int i=0; i<(int)EForgeQualityType.EFQT_MAX; ++i )
        {
            EForgeQualityType _eType = (EForgeQualityType)i;
            int _nSourceValue = SourceData.GetQualityValue( _eType );

            AddValue( _eType, _nSourceValue );
        }
    }

    /// <summary>
    /// Totals may go negative here. Forger floors them only when it sums results. Out-of-range
    /// types are logged and ignored.
    /// </summary>
    public void AddValue( EForgeQualityType Type, int Value )
    {
        if( (int)Type < m_Qualities.Count )
        {
            m_Qualities[(int)Type] += Value;
        }
        else
        {
            Debug.LogError( "ForgeResult.AddValue fail" );
        }
    }

    /// <summary>
    /// Out-of-range types log an error and count as 0.
    /// </summary>
    public int GetQualityValue( EForgeQualityType Type )
    {
        if( (int)Type < m_Qualities.Count )
        {
            return m_Qualities[(int)Type];
        }

        Debug.LogError( "ForgeResult.GetQuality fail" );
        return 0;
    }

    private string GetQualityString( EForgeQualityType eType )
    {
        return MaterialManager.GetMaterialAttribName( eType );
    }

    /// <summary>
    /// Writes one line per nonzero type: the name, then the value. Positive values get " +" and
    /// negative values get a space before their own minus sign, so 3 becomes "name +3" and -2
    /// becomes "name -2".
    /// </summary>
    public string GetText()
    {
        System.Text.StringBuilder _sb = new System.Text.StringBuilder();
        for( EForgeQualityType eType=EForgeQualityType.EFQT_HARDNESS; eType<EForgeQualityType.EFQT_MAX; eType++ )
        {
            if( GetQualityValue( eType ) != 0 )
            {
                _sb.Append( GetQualityString( eType ) );
                if( GetQualityValue( eType ) > 0 )
                {
                    _sb.Append( " +" );
                }
                else
                {
                    _sb.Append( " " );
                }
                _sb.Append( GetQualityValue( eType ).ToString() );
                _sb.Append( "\n" );
            }
        }
        return _sb.ToString();
    }

    /// <summary>
    /// Lists every total in type index order, separated by tabs, with no tab after the last one.
    /// </summary>
    public string GetLogString()
    {
        string _Result = "[";

        for ( int i=0; i<(int)EForgeQualityType.EFQT_MAX; ++i )
        {
            _Result += m_Qualities[i].ToString();

            if( i < (int)EForgeQualityType.EFQT_MAX - 1 )
            {
                _Result += "\t";
            }
        }

        _Result += "]";

        return _Result;
    }
}

public class Forger
{
    /// \brief Log Scope
    public const string LOG_SCOPE = "Forger:";
    /// <summary>
    /// Least unclamped weapon star needed before IsGiantSword or IsBow can return true.
    /// </summary>
    public const int MIX_WEAPON_MIN_WEAPON_STAR = 2;
    
    /// \class ForgeQualityComparer
    /// \brief 用來排序 ForgeQuality
    private class ForgeQualityComparer : IComparer<ForgeQuality> 
    {
        /// <summary>
        /// Sorts by Value, highest first, and breaks ties by higher type index first. For example,
        /// x with Value 5 and type 1 against y with Value 5 and type 3 returns 2, so y comes first.
        /// </summary>
        public int Compare(ForgeQuality x, ForgeQuality y) 
        {
            if (x.Value == y.Value)
            {
                return (int)y.QualityType - (int)x.QualityType;
            }
            return y.Value - x.Value;
        }
    }

    #region internal data
    /// <summary>
    /// Holds one entry per type, but Sort reorders it, so a position does not equal a type index.
    /// GetQuality finds an entry by type.
    /// </summary>
    private List<ForgeQuality> m_Qualities;
    /// <summary>
    /// Holds every result added so far. The quality totals are always rebuilt from this list.
    /// </summary>
    private List<ForgeResult> m_ForgeResultList;
    #endregion

    public Forger()
    {
        m_Qualities = new List<ForgeQuality>();
        m_ForgeResultList = new List<ForgeResult>();

        for ( int i=0; i<(int)EForgeQualityType.EFQT_MAX; ++i )
        {
            EForgeQualityType _EFQT = (EForgeQualityType)i;
            m_Qualities.Add( new ForgeQuality( _EFQT ) );
        }
    }

    private static bool m_IsShowLog = false;

    /// <summary>
    /// Copies slot by slot, so the copy keeps the source's current sort order. Each result is
    /// copied into a new ForgeResult, so the two Forgers share no result objects.
    /// </summary>
    public void CopyData( Forger SourceData )
    {
        for(int i=0;i<(int)EForgeQualityType.EFQT_MAX;++i)
        {
            ForgeQuality _TargetQuality = SourceData.m_Qualities[i];
            m_Qualities[i].CopyData( _TargetQuality );
        }

        m_ForgeResultList.Clear();
        for( int i=0; i<SourceData.m_ForgeResultList.Count; ++i )
        {
            ForgeResult _FR = new ForgeResult();
            _FR.AddAllAttrib( SourceData.m_ForgeResultList[i] );
            m_ForgeResultList.Add( _FR );
        }
    }

    /// <summary>
    /// Counts quality entries, not added results.
    /// </summary>
    public int GetCount()
    {
        return m_Qualities.Count;
    }

    public void Clear()
    {
        string _LOG_SCOPE = LOG_SCOPE + "Clear:";
        if(m_IsShowLog)
        {
            Debug.Log( _LOG_SCOPE );
        }

        m_ForgeResultList.Clear();
        InitValue();
        // With every value zero, the sort orders entries purely by type index, highest first.
        Sort();
    }

    /// <summary>
    /// Zeroes the totals without touching the result list. Only CalcSum rebuilds them.
    /// </summary>
    public void InitValue()
    {
        for ( int i = 0; i < m_Qualities.Count; ++i )
        {
            m_Qualities[i].Value = 0;
        }
    }

    /// \brief Add
    public void Add( ForgeResult Res )
    {
        string _LOG_SCOPE = LOG_SCOPE + "Add:";
        if(m_IsShowLog)
        {
            Debug.Log( _LOG_SCOPE );
        }

        // Stores a reference, so later changes to Res show up the next time the sums are
        // recomputed.
        m_ForgeResultList.Add( Res );

        // Recomputes the totals but does not sort, so At(0) keeps the old order until Sort runs.
        CalcSum();                
    }

    private void CalcSum()
    {
        InitValue();
        for( int i=0; i<m_ForgeResultList.Count; ++i )
        {
            AddResult(i);
        }
    }

    private void AddResult( int nIndex )
    {
        if( nIndex < 0 || nIndex >= m_ForgeResultList.Count )
        {
            Debug.LogError( "AddResult fail" );
            return;
        }

        ForgeResult _FR = m_ForgeResultList[nIndex];

        for ( int i=0; i < (int)EForgeQualityType.EFQT_MAX; ++i )
        {
            EForgeQualityType _eType = (EForgeQualityType)i;

            // GetQuality searches by type because positions may be sorted. The floor runs after
            // each result, so order matters: results -5 then +3 give 3, while +3 then -5 give 0.
            GetQuality( _eType ).Value += _FR.GetQualityValue( _eType );

            if( GetQuality( _eType ).Value < 0 )
            {
                GetQuality( _eType ).Value = 0;
            }
        }
    }

    /// <summary>
    /// Looks up by position in the current order and returns null outside the list.
    /// </summary>
    public ForgeQuality At( int index )
    {
        if( index >= 0 && index < m_Qualities.Count )
        {
            return m_Qualities[index];
        }

        return null;
    }

    public ForgeQuality GetQuality( EForgeQualityType Type )
    {
        for ( int i=0; i<m_Qualities.Count; ++i )
        {
            if( m_Qualities[i].QualityType == Type )
            {
                return m_Qualities[i];
            }
        }
        return null;
    }

    /// <summary>
    /// True only when every quality has the same unclamped star, and that star is at least 2. For
    /// example, values 5 through 9 all give star 2. Reads position 0, so the list must not be
    /// empty.
    /// </summary>
    public bool IsGiantSword()
    {
        int _nStar = m_Qualities[0].GetWeaponStarNoClamp();

        if( _nStar >= MIX_WEAPON_MIN_WEAPON_STAR )
        {
            for( int i=1; i<m_Qualities.Count; ++i )
            {
                if( m_Qualities[i].GetWeaponStarNoClamp() != _nStar )
                {
                    return false;
                }
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// After sorting, this checks that the two highest qualities are EVIL and GOOD in either order,
    /// with equal unclamped stars of at least 2.
    /// </summary>
    public bool IsBow()
    {
        if( At(0).GetWeaponStarNoClamp() < MIX_WEAPON_MIN_WEAPON_STAR )
        {
            return false;
        }
        if( (At(0).QualityType == EForgeQualityType.EFQT_EVIL  && At(1).QualityType == EForgeQualityType.EFQT_GOOD) || 
            (At(1).QualityType == EForgeQualityType.EFQT_EVIL  && At(0).QualityType == EForgeQualityType.EFQT_GOOD))
        {
            if( At(0).GetWeaponStarNoClamp() == At(1).GetWeaponStarNoClamp() )
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Compares against the first position, so the answer depends on the last Sort and its tie
    /// rule.
    /// </summary>
    public bool IsMax( EForgeQualityType Type )
    {
        return At(0).QualityType == Type;
    }

    public WeaponID GenerateWeaponID()
    {
        string _LOG_SCOPE = LOG_SCOPE + "GenerateWeaponID:";
        if(m_IsShowLog)
        {
            Debug.Log( _LOG_SCOPE );
        }

        // Rebuilds the totals from the results. GetWeaponID then sorts them.
        CalcSum();

        return WeaponID.GetWeaponID( this );
    }
    
    public void Sort()
    {
        m_Qualities.Sort( new ForgeQualityComparer() );
    }
}
