/// <summary>
/// 用户能力数据实体类
/// </summary>
public class UserAbilityEntity
{
    /// <summary>
    /// 开启 血量能力。
    /// 0表示未开启，1表示开启
    /// </summary>
    public int HPAbility;

    /// <summary>
    /// 开启 护甲能力
    /// 0表示未开启，1表示开启
    /// </summary>
    public int ACAbility;

    /// <summary>
    /// Like HPAbility and ACAbility, 0 means locked, and OwnAbility counts any nonzero value as
    /// owned.
    /// </summary>
    public int zhunxin;
    public int bullet;
    public int reload;
    public int weili;
}
