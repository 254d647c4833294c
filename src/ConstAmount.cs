/// <summary>
/// Named amounts; ConstNegativeTwo is the count GameClient.GetMaterialCount gives for a material
/// the player has no entry of.
/// </summary>
public enum ConstAmount
{
    ConstZero = 0,
    ConstNegativeTwo = -2,
};
