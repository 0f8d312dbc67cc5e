/// <summary>
/// One weapon's shop data and stats, as WeaponManager.InitWeapon fills them.
/// </summary>
public class WeaponEntity
{
	public bool IsOwn;
	public string name;
	public string sumbine;
	/// <summary>
	/// "Currency|Amount", such as "Gold|1888"; null when the weapon has no price.
	/// </summary>
	public string price;
	public int FireNumber;
	public WeaponTypeEnum WeaponType;
	public FireTypeEnum FireType;
	public WeaponLevelEntity LevelEntity;

	public WeaponEntity()
	{
		
	}
}
