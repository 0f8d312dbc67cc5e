public class UserInfoDataEntity
{
    /// <summary>
    /// Local year, then month and day of two digits each, so 2026/1/2 gives "20260102". It starts as "0000".
    /// </summary>
    public string bonousTime;
    /// <summary>
    /// Stays in 0 to 6; the seventh claim wraps it to 0.
    /// </summary>
    public int bonousNum;
	/// <summary>
	/// 用户当前金币数
	/// </summary>
	public int Gold;
	/// <summary>
	/// 用户当前钻石数（充值币）
	/// </summary>
	public int Diamond;
    /// <summary>
    /// 当前关卡章节
    /// </summary>
    public int CurrentChapter;
    /// <summary>
    /// 当前关卡
    /// </summary>
    public int CurrentLevel;
	/// <summary>
	/// 当前选中的武器类型
	/// </summary>
	public EquipWuqiTypeEnum EquipWuqi;
	/// <summary>
	/// 闷爆弹数量
	/// </summary>
	public int BlomNumber;
    /// <summary>
    /// 白蚂蚁数量
    /// </summary>
    public int ACNumber;
    /// <summary>
    /// 医疗包数量
    /// </summary>
    public int MedicalNumber;
    /// <summary>
    /// 狂暴药水数量
    /// </summary>
    public int CrazyNumber;
    /// <summary>
    /// 复活药水数量
    /// </summary>
    public int RevivalNumber;
	/// <summary>
	/// 僵尸数据是否已被初始化
	/// </summary>
	public bool ZombieInit;
    /// <summary>
	/// 章节数据是否已被初始化
	/// </summary>
	public bool ChapterInit;

    /// <summary>
    /// 用户加成能力
    /// </summary>
    public UserAbilityEntity abilityEntity;
    public UserInfoDataEntity()
    {
    }
}
