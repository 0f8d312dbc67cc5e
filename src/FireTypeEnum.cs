/// <summary>
/// 射击枚举
/// </summary>
public enum FireTypeEnum : int
{
    /// <summary>
    /// 第一種射擊 不可以控制
    /// </summary>
    Type_one = 0,

    /// <summary>
    /// 第二種射擊 可以控制
    /// </summary>
    Type_two = 1

}


/// <summary>
/// 全局枚举定义
/// </summary>
public enum GameScoreTypeEnum : int
{
    /// <summary>
    /// 未通过 不达标
    /// </summary>
    Locked = 0,

    /// <summary>
    /// 未玩过 再来一次
    /// </summary>
    None = 1,

    /// <summary>
    /// 完成 进入下一次
    /// </summary>
    Done = 2

}

/// <summary>
/// 喪屍類型 js
/// </summary>
public enum JiangsiTypeEnum : int
{
    /// <summary>
    ///普通喪屍1個
    /// </summary>
    zombie_one = 0,
    /// <summary>
    ///普通喪屍2個
    /// </summary>
    zombie_two = 1,
    /// <summary>
    ///普通喪屍3個
    /// </summary>
    zombie_three = 2,
    /// <summary>
    ///普通喪屍4個
    /// </summary>
    zombie_four = 3,
    /// <summary>
    ///boss
    /// </summary>
    zombie_boss = 4,
}

/// <summary>
/// 武器類型
/// </summary>
public enum WeaponTypeEnum : int
{

    /// <summary>
    /// 近戰
    /// </summary>
    Type_one = 0,

    /// <summary>
    /// 武器
    /// </summary>
    Type_two = 1

}



/// <summary>
/// 喪屍攻击枚举
/// </summary>
public enum ZombieStatus : int
{
    /// <summary>
    /// Order is walk, aim, shoot, dead; ZombieBase compares these values directly.
    /// </summary>
    walk,
    aim,
    shoot,
    dead
}
