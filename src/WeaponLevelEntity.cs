/// <summary>
/// Plain holder of five public integer fields with no logic.
/// </summary>
public class WeaponLevelEntity
{
	public int Huoli;
	public int Danrong;
	public int Zhunxin;
	public int Shesu;
	
	/// <summary>
	/// 每发子弹上hit所产生伤害点数
	/// </summary>
	public int Dianshu;

	public WeaponLevelEntity()
	{
		
	}
}
