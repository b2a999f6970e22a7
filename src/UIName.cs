/// <summary>
/// 页面名, 与Resources下的预制体同名
/// </summary>
public enum UIName
{
    /// <summary>
    /// NULL is 0, the default, and stands for no page: GetAwardPage_verify.Close opens nothing for
    /// it.
    /// </summary>
    NULL,
    /// <summary>
    /// Each value's number follows declaration order, so inserting a name renumbers every later
    /// one.
    /// </summary>
    Navigation,
    GlobalMessage,
    NewUserGuide,
    NewUserHBYBAward,
    PrivacyPolicy,
    UserAgreement,
    VersionUpDating,
    AbnormalAccount,
    LevelOverEffect,
    PassALevel,
    CustomsClearanceRedEnvelopes,
    VitAddPage,
    VitAddPage_Verify,
    GetAwardPage,
    GetAwardPage_verify,
    WithdrawDeposit,
    WithdrawRecord,
    GetMoneyMessageBG,
    LuckySlyderAdventures,
    TaskPage,
    BubbleRedPage,
    HeavenLikeAWindfall,
    HeavenWInYB,
    NewRedEnvelopes,
    NotContinuousClickHBPage,
    SuperHBPage
}
