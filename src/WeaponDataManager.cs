using System;
using System.Collections.Generic;

/// <summary>
/// Owns the one weapon dictionary, so changes made here show in every holder of Load's result.
/// </summary>
public class WeaponDataManager
{
	private const string STORE_FILE_NAME = "WeaponData";
	private Dictionary<EquipWuqiTypeEnum, WeaponEntity> _weaponEntityList;

	/// <summary>
	/// The file holds the weapons as a list in enum order; the first run builds them from
	/// WeaponManager and saves them.
	/// </summary>
	public WeaponDataManager()
	{
		List<WeaponEntity> list = DataStoreProcessor.SharedInstance.Load<List<WeaponEntity>>(STORE_FILE_NAME, true);
		_weaponEntityList = new Dictionary<EquipWuqiTypeEnum, WeaponEntity>();
		int i = 0;
		foreach (EquipWuqiTypeEnum type in Enum.GetValues(typeof(EquipWuqiTypeEnum))) {
			_weaponEntityList[type] = (list == null) ? WeaponManager.sharedInstance.InitWeapon(type) : list[i];
			i++;
		}
		if (list == null) {
			Save();
		}
	}
	private static WeaponDataManager _weaponDataManager = new WeaponDataManager();
	public static WeaponDataManager shareInstance {
		get
		{
			return _weaponDataManager;
		}
	}

	public Dictionary<EquipWuqiTypeEnum, WeaponEntity> Load()
	{
		return _weaponEntityList;
	}

	private void Save()
	{
		List<WeaponEntity> list = new List<WeaponEntity>();
		foreach (EquipWuqiTypeEnum type in Enum.GetValues(typeof(EquipWuqiTypeEnum))) {
			list.Add(_weaponEntityList[type]);
		}
		DataStoreProcessor.SharedInstance.Save<List<WeaponEntity>>(list, STORE_FILE_NAME, true);
	}

	public void BuyWeapon(EquipWuqiTypeEnum type)
	{
		_weaponEntityList[type].IsOwn = true;
		Save();
	}

	/// <summary>
	/// Spends one Dianshu to raise each stat by one, capped at 10, the number of levels in
	/// DataGameConfig's tables. Does nothing at Dianshu 0.
	/// </summary>
	public void Levelup(EquipWuqiTypeEnum type)
	{
		WeaponLevelEntity level = _weaponEntityList[type].LevelEntity;
		if (level.Dianshu > 0) {
			level.Dianshu--;
			level.Huoli = Math.Min(level.Huoli + 1, 10);
			level.Danrong = Math.Min(level.Danrong + 1, 10);
			level.Zhunxin = Math.Min(level.Zhunxin + 1, 10);
			level.Shesu = Math.Min(level.Shesu + 1, 10);
			Save();
		}
	}
}
