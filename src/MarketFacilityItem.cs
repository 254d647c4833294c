/*
 * Plain data record for one facility shop entry: sell flag and level limits, display name, picture
 * and text, buy and unlock costs as item index and amount, and the facility kind, which defaults
 * to EF_ANVIL.
 */
using System;

//ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
public class MarketFacilityItem
{
    public uint ID = 0;
    public uint ItemSort = 0;
    public uint SellFlag = 0;

    public uint LvLimit = 0;

    public String Name = String.Empty;
    public uint CostIdx = 0;
    public uint CostNum = 0;
    public String ShopPic = String.Empty;
    public String Context = String.Empty;

    public uint UnlockLv = 0;
    public uint UnlockCostIdx = 0;
    public uint UnlockCostNum = 0;

    public EFacility FacilityType = EFacility.EF_ANVIL;
}
