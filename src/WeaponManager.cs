/*
 * Builds the stats, description and shop price for one weapon from a fixed table keyed by
 * EquipWuqiTypeEnum. Each call to InitWeapon creates a new WeaponEntity and a new
 * WeaponLevelEntity. The block whose enum value matches fills them in, and the level entity is
 * attached just before returning, so callers never share one result. A price is a currency name
 * and an amount joined by a pipe, with Gold, Dollar or Diamond as the currency. Callers normally
 * reach InitWeapon through the static sharedInstance.
 */
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// 武器管理类
/// </summary>
public class WeaponManager
{
	/// <summary>
	/// 构造函数
	/// </summary>
	public WeaponManager ()
	{
		}

	/// <summary>
	/// 静态对象
	/// </summary>
	static WeaponManager _weaponManager = new WeaponManager();

	/// <summary>
	/// 获取单实例
	/// </summary>
	/// <value>The shared instance.</value>
	public static WeaponManager sharedInstance{
		// The shared instance is created once, when the static field is initialized. Because the
		// constructor is public, other instances can exist, and they give identical results since
		// InitWeapon keeps no state between calls.
		get{
			return _weaponManager;
		}
	}

	/// <summary>
	/// 初始化武器参数
	/// </summary>
	/// <returns>The weapon.</returns>
	/// <param name="wuqi">Wuqi.</param>
	public WeaponEntity InitWeapon(EquipWuqiTypeEnum wuqi){
		// Both objects are new on every call, so changing a returned weapon or its LevelEntity has
		// no effect on later results.
		WeaponEntity weaponEntity = new WeaponEntity ();
		WeaponLevelEntity levelEntity = new WeaponLevelEntity ();
		// Dianshu is set to 5 before any branch, so every weapon, listed or not, carries that
		// value.
		levelEntity.Dianshu = 5;
		// The checks are separate ifs. An enum value with no block here returns an entity holding
		// only Dianshu 5 plus whatever defaults the two entity types start with.
		if (wuqi == EquipWuqiTypeEnum.v_bmp5) {
			// MP5 is the only weapon marked as owned. It is given no price, so its price stays at
			// the entity default.
			weaponEntity.IsOwn = true;
			weaponEntity.name = "MP5";
			levelEntity.Huoli = 1;
			levelEntity.Danrong = 1;
			levelEntity.Zhunxin = 2;
			levelEntity.Shesu = 3;
			weaponEntity.FireNumber = 3;
			weaponEntity.WeaponType = WeaponTypeEnum.Type_one;
			weaponEntity.FireType = FireTypeEnum.Type_one;
			weaponEntity.sumbine = "MP5 is a German made high speed submachine gun. Its high accuracy, high frequency and fast reloading speed with moderate fire power make its military reputation. It is made a standard weapon with many special forces.";
		
		}
		// Galil is the first entry with WeaponType Type_two. Its price string splits at the pipe
		// into currency Gold and amount 1888.
		if(wuqi == EquipWuqiTypeEnum.v_bgalil){
			weaponEntity.IsOwn =false;
			weaponEntity.name ="Galil";
			levelEntity.Huoli = 2;
			levelEntity.Danrong = 2;
			levelEntity.Zhunxin = 2;
			levelEntity.Shesu = 2;
			weaponEntity.FireNumber = 3;
			weaponEntity.WeaponType = WeaponTypeEnum.Type_two;
			weaponEntity.FireType = FireTypeEnum.Type_one;
			weaponEntity.sumbine = "Galil is a Israeli small rifle. It is designed from RK-62 with a modified gas diversion system to reduce the recoil to make it easier to fire in automatic mode. This weapon is in use with military and police forces in over 25 countries.";
			weaponEntity.price ="Gold|1888";
		}
		// K1A-Dragon has 3 in all four level stats. Gold|3888 is the highest Gold price in the
		// table.
		if (wuqi == EquipWuqiTypeEnum.v_k1ases) {
			weaponEntity.IsOwn =false;
			weaponEntity.name ="K1A-Dragon";
			levelEntity.Huoli = 3;
			levelEntity.Danrong = 3;
			levelEntity.Zhunxin = 3;
			levelEntity.Shesu = 3;
			weaponEntity.FireNumber=3;
			weaponEntity.WeaponType = WeaponTypeEnum.Type_one;
			weaponEntity.FireType = FireTypeEnum.Type_one;
			weaponEntity.sumbine = "K1A is designed by the Korean company Dayu from M-16. K1A is a select-fire, 5.56×45mm rifle with a 30-round magazine. It’s mainly used for the Korean domestic equipment and a superstar in Dayu’s exportation.";
			weaponEntity.price ="Gold|3888";
		}
		// AK47-Gold is priced in Dollar rather than Gold or Diamond, as are Thompson-Gold,
		// MG36-Gold and M60E4.
		if (wuqi == EquipWuqiTypeEnum.v_ak47gold) {
			weaponEntity.IsOwn =false;
			weaponEntity.name = "AK47-Gold";
			levelEntity.Huoli =5;
			levelEntity.Danrong = 2;
			levelEntity.Zhunxin = 3;
			levelEntity.Shesu = 5;
			weaponEntity.FireNumber =3;
			weaponEntity.WeaponType = WeaponTypeEnum.Type_one;
			weaponEntity.FireType = FireTypeEnum.Type_one;
			weaponEntity.sumbine = "The AK-47 known as the Kalashnikov, AK, is a selective-fire (semi-automatic and automatic), gas-operated 7.62×39mm assault rifle. In 1946, the AK-47 was presented for official military trials.";
			weaponEntity.price = "Dollar|0.99";
		}
		// Thompson-Gold has Huoli 4, Danrong 3, Zhunxin 4 and Shesu 4, FireNumber 3, and the same
		// Dollar|0.99 price as AK47-Gold.
		if (wuqi == EquipWuqiTypeEnum.v_thompson) {
			weaponEntity.IsOwn =false;
			weaponEntity.name ="Thompson-Gold";
			levelEntity.Huoli = 4;
			levelEntity.Danrong = 3;
			levelEntity.Zhunxin = 4;
			levelEntity.Shesu = 4;
			weaponEntity.FireNumber = 3;
			weaponEntity.WeaponType = WeaponTypeEnum.Type_one;
			weaponEntity.FireType = FireTypeEnum.Type_one;
			weaponEntity.sumbine = "The Thompson submachine gun is an American submachine gun. The Thompson was favored by soldiers, criminals, police and civilians alike for its large .45 ACP cartridge, accuracy, and high volume of automatic fire. It has since gained popularity among civilian collectors for its historical significance.";
			weaponEntity.price = "Dollar|0.99";
		}
		// M4A1-Transfromer is the first entry with FireNumber 2. Every later entry also uses 2
		// except PKM and M134, which use 3. It is also the first Diamond price, 188.
		if (wuqi == EquipWuqiTypeEnum.v_m4a1ep) {
			weaponEntity.IsOwn = false;
			weaponEntity.name ="M4A1-Transfromer";
			levelEntity.Huoli = 5;
			levelEntity.Danrong = 3;
			levelEntity.Zhunxin = 6;
			levelEntity.Shesu = 5;
			weaponEntity.FireNumber = 2;
			weaponEntity.WeaponType = WeaponTypeEnum.Type_one;
			weaponEntity.FireType = FireTypeEnum.Type_one;
			weaponEntity.sumbine = "The M4A1 carbine is a fully automatic variant of the basic M4 carbine intended for special operations use. The M4A1 has a \"S-1-F\" (safe/semi-automatic/fully automatic) trigger group, while the M4 has a \"S-1-3\" trigger group. The M4A1 is used by almost all U.S special operation units.";
			weaponEntity.price ="Diamond|188";
		}
		// AK47-Phoenix has the table's highest Huoli, 7, along with Zhunxin 6 and Shesu 6. It is
		// priced Diamond|388.
		if (wuqi == EquipWuqiTypeEnum.v_ak47hql) {
			weaponEntity.IsOwn =false;
			weaponEntity.name ="AK47-Phoenix";
			levelEntity.Huoli = 7;
			levelEntity.Danrong = 4;
			levelEntity.Zhunxin = 6;
			levelEntity.Shesu = 6;
			weaponEntity.FireNumber=2;
			weaponEntity.WeaponType = WeaponTypeEnum.Type_one;
			weaponEntity.FireType = FireTypeEnum.Type_one;
			weaponEntity.sumbine = "The AK-47 Phoenix uses the developed gas-operated long-stroke piston system of previous Kalashnikov rifles, with many modern features that are radically different from other guns in its family. It is famous for its weight and reload speed, and its recoil is significantly reduced by its new system ";
			weaponEntity.price = "Diamond|388";
		}
		// Like MP5, HK23 sets no price, so its price stays at the entity default even though IsOwn
		// is false. Its Huoli and Zhunxin are 1, the lowest values used.
		if (wuqi == EquipWuqiTypeEnum.v_hk23) {
			weaponEntity.IsOwn= false;
			weaponEntity.name ="HK23";
			levelEntity.Huoli = 1;
			levelEntity.Danrong = 4;
			levelEntity.Zhunxin = 1;
			levelEntity.Shesu = 2;
			weaponEntity.FireNumber = 2;
			weaponEntity.WeaponType = WeaponTypeEnum.Type_two;
			weaponEntity.FireType = FireTypeEnum.Type_one;
			weaponEntity.sumbine = "The HK23 is a German 7.62 mm general-purpose machine gun, developed in 1961 by small arms manufacturer Heckler & Koch and based on the G3 battle rifle with a different belt feed mechanism. The weapon is in use with the armed forces of several Asian, African and Latin American countries.";
		}
		// PKM is a Type_two weapon with FireNumber 3, Danrong 5 and a Gold|2350 price.
		if (wuqi == EquipWuqiTypeEnum.v_pkm) {
			weaponEntity.IsOwn = false;
			weaponEntity.name = "PKM";
			levelEntity.Huoli = 2;
			levelEntity.Danrong = 5;
			levelEntity.Zhunxin = 2;
			levelEntity.Shesu = 2;
			weaponEntity.FireNumber = 3;
			weaponEntity.WeaponType = WeaponTypeEnum.Type_two;
			weaponEntity.FireType = FireTypeEnum.Type_one;
			weaponEntity.sumbine = "The PKM is a 7.62 mm general-purpose machine gun designed in the Soviet Union and currently in production in Russia. It is in use as a front-line infantry and vehicle-mounted weapon with Russia's armed forces. The PK has been exported extensively and produced in several other countries under license.";
			weaponEntity.price = "Gold|2350";
		}
		// M249-Red uses FireNumber 2 and is priced Gold|3330, between the PKM and K1A-Dragon Gold
		// prices.
		if (wuqi == EquipWuqiTypeEnum.v_m249) {
			weaponEntity.IsOwn =false;
			weaponEntity.name ="M249-Red";
			levelEntity.Huoli = 3;
			levelEntity.Danrong = 4;
			levelEntity.Zhunxin = 3;
			levelEntity.Shesu = 2;
			weaponEntity.FireNumber = 2;
			weaponEntity.WeaponType = WeaponTypeEnum.Type_two;
			weaponEntity.FireType = FireTypeEnum.Type_one;
			weaponEntity.sumbine = "M249 is a light machine gun manufactured by the Belgian company FN Herstal. The weapon was introduced in 1984 after being judged the most effective of a number of candidate weapons to address the lack of automatic firepower in small units. The M249 is gas operated and air-cooled. ";
			weaponEntity.price = "Gold|3330";
		}
		// MG36-Gold's Dollar|1.99 is the only Dollar amount other than 0.99. Its Danrong is 6.
		if (wuqi == EquipWuqiTypeEnum.v_mg36g) {
			weaponEntity.IsOwn = false;
			weaponEntity.name ="MG36-Gold";
			levelEntity.Huoli = 4;
			levelEntity.Danrong = 6;
			levelEntity.Zhunxin = 5;
			levelEntity.Shesu = 5;
			weaponEntity.FireNumber = 2;
			weaponEntity.WeaponType = WeaponTypeEnum.Type_two;
			weaponEntity.FireType = FireTypeEnum.Type_one;
			weaponEntity.sumbine = "The G36 is a 5.56×45mm assault rifle, designed in the early 1990s by Heckler & Koch (H&K) in Germany. The MG36 is Squad automatic weapon version of the G36 equipped with a heavier barrel for increased heat and cook-off resistance.";
			weaponEntity.price = "Dollar|1.99";
		}
		// M60E4 matches AK47-Gold and Thompson-Gold at Dollar|0.99, with Huoli 4 and Danrong 5.
		if (wuqi == EquipWuqiTypeEnum.v_m60g) {
			weaponEntity.IsOwn = false;
			weaponEntity.name ="M60E4";
			levelEntity.Huoli = 4;
			levelEntity.Danrong = 5;
			levelEntity.Zhunxin = 3;
			levelEntity.Shesu = 4;
			weaponEntity.FireNumber = 2;
			weaponEntity.WeaponType = WeaponTypeEnum.Type_two;
			weaponEntity.FireType = FireTypeEnum.Type_one;
			weaponEntity.sumbine = "The M60E4 is a 7.62×51mm NATO light machine gun. Evolved from the M60 series of machine guns, it has several improvements over the originals. The M60E4 is effective against infantry, unarmored or lightly armored vehicles and boats.";
			weaponEntity.price = "Dollar|0.99";
		}
		// RPK-Dragon has Danrong 7 and Shesu 6 and is priced Diamond|288.
		if (wuqi == EquipWuqiTypeEnum.v_prkpl) {
			weaponEntity.IsOwn = false;
			weaponEntity.name ="RPK-Dragon";
			levelEntity.Huoli = 5;
			levelEntity.Danrong = 7;
			levelEntity.Zhunxin = 4;
			levelEntity.Shesu = 6;
			weaponEntity.FireNumber = 2;
			weaponEntity.WeaponType=WeaponTypeEnum.Type_two;
			weaponEntity.FireType = FireTypeEnum.Type_one;
			weaponEntity.sumbine = "The RPK is a 7.62×39mm light machine gun of Soviet design, developed by Mikhail Kalashnikov in the late 1950s. It is used by the armed forces of countries of the former Soviet Union and certain African and Asian nations. The RPK was also manufactured in Bulgaria, Poland, and Romania.";
			weaponEntity.price = "Diamond|288";
		}
		// M134 is the only weapon with FireType Type_two. It has the largest Danrong and Shesu, 8
		// each, and the highest Diamond price, 488.
		if (wuqi == EquipWuqiTypeEnum.v_m134) {
			weaponEntity.IsOwn = false;
			weaponEntity.name = "M134";
			levelEntity.Huoli = 6;
			levelEntity.Danrong = 8;
			levelEntity.Zhunxin = 5;
			levelEntity.Shesu = 8;
			weaponEntity.FireNumber = 3;
			weaponEntity.WeaponType = WeaponTypeEnum.Type_two;
			weaponEntity.FireType = FireTypeEnum.Type_two;
			weaponEntity.sumbine = "The M134 Minigun is a 7.62×51mm NATO, six-barrel machine gun with a high rate of fire. It features Gatling-style rotating barrels with an external power source, normally an electric motor. The \"Mini\" in the name is in comparison to designs that use a similar firing mechanism but larger shells. The Minigun is used by several branches of the U.S. military.";
			weaponEntity.price = "Diamond|488";
		}
		// The level entity is attached only after all checks have run, so it carries the stats
		// written by the matching block, or just Dianshu 5 when no block matched.
		weaponEntity.LevelEntity = levelEntity;
		return weaponEntity;
	}
}
