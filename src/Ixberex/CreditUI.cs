namespace Ixberex
{
    /// <summary>
    /// Panel ids of the credit module, registered in CreditMgr with UIDataTable. GetPropertyPanel
    /// compares the top panel id with CreditMixAdDisplayPanel, so the numbers are fixed.
    /// CreditWheelPanel and CreditAchievementPanel are the panels without an id in the scripts.
    /// </summary>
    public enum CreditUI
    {
        CreditLoginPanel = 400001,
        CreditTopEntryPanel = 400002,
        CreditDrawPanel = 400003,
        CreditBreakEggPanel = 400004,
        CreditServerConnectPanel = 400005,
        CreditInvitationPanel = 400006,
        CreditGetInvitationPanel = 400007,
        CreditPopPrizePanel = 400008,
        CreditCommonPopPanel = 400009,
        CreditJackpotPanel = 400010,
        CreditJackpotPopPanel = 400011,
        CreditPrizeAddressPanel = 400012,
        CreditWithdrawPanel = 400013,
        CreditWithdrawConfirmPanel = 400014,
        CreditPopRecordPanel = 400015,
        CreditWithdrawCommitPanel = 400016,
        CreditTaskPanel = 400017,
        CreditSignPanel = 400018,
        CreditLogoutPanel = 400019,
        CreditRankPanel = 400020,
        CreditWorkPanel = 400021,
        MyInfoPanel = 400022,
        CreditMixAdDisplayPanel = 400023,
        GetPropertyPanel = 400024,
        GuidePropertyPanel = 400025,
        CreditWheelPanel = 400026,
        CreditAchievementPanel = 400027,
    }
}
