/// <summary>
/// Numbers every client request kind in blocks that each start at an explicit base (100, 120, 130,
/// 140 and so on up to 280), with the members after a base counting up by one. For example
/// ECRT_AddSearch is 130, so ECRT_VerifyOrder is 131 and ECRT_AdvBookGet through ECRT_BeginForgeNpc
/// take 132 to 137, just below the card race base of 140. A new member shifts only the rest of its
/// block, but a block grown past the next base would share values with it, since C# accepts
/// duplicate enum values. ECRT_Undefined is 0, and ECRT_ ends the list at 282.
/// </summary>
public enum EClientRequestType
{
    ECRT_Undefined = 0,
    ECRT_SociaList = 100,
    ECRT_SocialMailInfo,
    ECRT_SocialMailAction,
    ECRT_SocialStrangerList,
    ECRT_SocialSearchFriend,
    ECRT_SocialMailSend,
    ECRT_SocialDelFriend,
    ECRT_SocialVisit,
    ECRT_FriendForge,

    ECRT_InviteLink = 120,
    ECRT_InvitedReward,
    ECRT_InviteCountInfo,
    ECRT_InviteCountReward,
    ECRT_FBPostReward,
    ECRT_BindingAccount,
    ECRT_AddSearch = 130,
    ECRT_VerifyOrder,

    ECRT_AdvBookGet,
    ECRT_AdvBookDel,
    ECRT_AdvBookFinish,
    ECRT_AdvBookSpeedUp,
    ECRT_AdvBookNumAdd,
    ECRT_BeginForgeNpc,

    ECRT_CardRaceLogin = 140,
    ECRT_CardRaceRecordList,
    ECRT_CardRaceFight,
    ECRT_CardRaceRevenge,
    ECRT_CardRaceRecord,
    ECRT_CardRaceReward,
    ECRT_CardRaceSelectGroup,
    ECRT_CardRaceSelectGroupState,

    ECRT_CardsInfo = 150,
    ECRT_DrawCard,
    ECRT_CardMix,
    ECRT_CardSell,
    ECRT_CardEvolution,
    ECRT_CardSkillTransfer,
    ECRT_CardTeamChange,
    ECRT_CardProtect,
    ECRT_CardEquipArm,
    ECRT_DrawInfo,
    ECRT_BuyExtraCardCost,

    ECRT_FacilityBuy = 170,
    ECRT_FacilityUnlock,
    ECRT_FacilityEquip,

    ECRT_ForgeRaceLogin = 180,
    ECRT_ForgeRaceStart,
    ECRT_ForgeRaceVerify,
    ECRT_ForgeRaceReward,
    ECRT_ForgeRaceRefresh,

    ECRT_MissionGet = 190,
    ECRT_MissionReward,
    ECRT_MissionInfo,
    ECRT_MissionPay,

    ECRT_CreatePlayer = 200,
    ECRT_Login,
    ECRT_InheritAccount,
    ECRT_Lvup,
    ECRT_SetName,
    ECRT_Teaching,
    ECRT_LoginReward,
    ECRT_UserInfo,

    ECRT_ShopBuy = 210,
    ECRT_BuyFriendNum,
    ECRT_BuyCardNum,
    ECRT_BuyCardRaceCount,
    ECRT_BuyHPfull,
    ECRT_PacketBuy,
    ECRT_PacketBuyInfo,
    ECRT_PurchasesVerify,

    ECRT_RedirectIosServerIP = 220,  //取得重導為server ip api
    ECRT_SyetmeStatus,               //檢查系統狀態
    ECRT_GetBroadcast,               //取得公告

    ECRT_MaterialBuy = 230,
    ECRT_MaterialSell,
    ECRT_MaterialUpgrade,
    ECRT_MaterialReverse,
    ECRT_MaterialInitial,
    ECRT_AddSell = 240,
    ECRT_GatherArms,
    ECRT_UnloadSell,

    ECRT_CollectReward = 250,
    ECRT_CollectBuff,

    ECRT_IncomeRaceLogin = 260,
    ECRT_IncomeRaceReward,

    ECRT_AssetRaceLogin = 270,
    ECRT_AssetRaceReward,

    ECRT_SystemMailInfo = 280,
    ECRT_SystemMailGet,

    ECRT_,     // 調整用，無實際用
};
