/// <summary>
/// Recharge kinds with explicit values 1 to 6. SDKManager casts the integer RechargeData.type to
/// this enum.
/// </summary>
public enum RechargeType
{
    XinShou = 1,
    GaoShou = 2,
    BuChong = 3,
    Jump = 4,
    GongLue = 5,
    Shop = 6,
}
