public static class GlobalDataHelper
{
	/// <summary>
	/// The weapon's prefab name under Resources/Weapon: the enum member's own name, such as
	/// "v_bmp5".
	/// </summary>
	public static string GetWuqiPingYin(EquipWuqiTypeEnum wuqi)
	{
		return wuqi.ToString();
	}
}
