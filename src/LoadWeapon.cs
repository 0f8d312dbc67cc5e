using UnityEngine;

public class LoadWeapon : MonoBehaviour {
	private EquipWuqiTypeEnum  wuqi;
	private WeaponBase _weaponBase;

	// Use this for initialization
	void Start () {
		wuqi = UserInfoDataManager.sharedInstance.Load().EquipWuqi;
		// Loads Resources/Weapon/ plus the name from GetWuqiPingYin. If no prefab exists there,
		// Instantiate receives null and throws.
		GameObject child =  (GameObject)Object.Instantiate(Resources.Load("Weapon/"+GlobalDataHelper.GetWuqiPingYin (wuqi)));
		child.transform.SetParent(transform);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
