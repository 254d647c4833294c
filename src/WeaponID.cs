/*
 * Describes a forged weapon with five small numbers and packs them into one decimal hash.
 * GetWeaponID sorts the Forger and then checks the giant sword pattern first, the bow pattern
 * second, and otherwise builds an ordinary weapon.
 */
using UnityEngine;



public class WeaponID
{
    public int ClassID = 1;
    public int WeaponClassify = 0;
    public int WeaponStar = 0;
    public int PrefixClassify = 0;
    public int PrefixStar = 0;

    /// <summary>
    /// Each field after ClassID gets two decimal digits. For example, ClassID 1, WeaponClassify 3,
    /// WeaponStar 4, PrefixClassify 2 and PrefixStar 2 give 103040202.
    /// </summary>
    public uint GetHashValue()
    {
        return (uint)(  100000000 * ClassID + 
                        1000000 * WeaponClassify + 
                        10000 * WeaponStar + 
                        100 * PrefixClassify + 
                        PrefixStar );
    }

    public static WeaponID GetWeaponID( Forger TargetForger )
    {
        // IsGiantSword and IsBow read positions, so the order must be current before they run.
        TargetForger.Sort();

        WeaponID _Result = new WeaponID();

        // Checked before the bow, so a Forger that matches both patterns becomes a giant sword
        // with no prefix.
        if ( TargetForger.IsGiantSword() ) 
        {
            _Result.ClassID         = 2;
            _Result.WeaponClassify  = 1;
            _Result.WeaponStar      = TargetForger.At(0).GetWeaponStar();
            _Result.PrefixClassify  = 0;
            _Result.PrefixStar      = 0;
            return _Result;
        }

        if( TargetForger.IsBow() )
        {
            _Result.ClassID         = 2;
            _Result.WeaponClassify  = 2;
            _Result.WeaponStar      = TargetForger.At(0).GetWeaponStar();
            // The top two positions form the bow's pair, so the prefix comes from the third.
            _Result.PrefixClassify  = TargetForger.At(2).GetPrefixClassify();
            _Result.PrefixStar      = TargetForger.At(2).GetPrefixStar();
        }
        else
        {
            _Result.ClassID         = 1;
            // Classify is the top quality's type index plus one, or 0 when its star is below 2.
            _Result.WeaponClassify  = TargetForger.At(0).GetWeaponClassify();
            _Result.WeaponStar      = TargetForger.At(0).GetWeaponStar();
            _Result.PrefixClassify  = TargetForger.At(1).GetPrefixClassify();
            _Result.PrefixStar      = TargetForger.At(1).GetPrefixStar();
        }

        return _Result;
    }
}
