/*
 * Keeps the player's saved record in memory and writes it back after every change. The
 * constructor, run once for the static sharedInstance, loads UserInfoData or, if nothing is
 * stored, fills a starting record and saves it. Each Increase method adds without limit and saves.
 * Each Decrease method refuses when the count is short and returns whether it subtracted. The
 * string-keyed IncreaseItem, DecreaseItem, EnableAbility and OwnAbility route to the typed
 * methods, and the Enable methods set ability flags to 1.
 */
using System;

public class UserInfoDataManager
{
	
	/// <summary>
	/// Same name ChapterDataManager reads, so both see one stored record.
	/// </summary>
	private const string STORE_FILE_NAME = "UserInfoData";
	/// <summary>
	/// The user info entity.
	/// </summary>
	private  UserInfoDataEntity _userInfoDataEntity;
	/// <summary>
	/// The user info data manager.
	/// </summary>
	public UserInfoDataManager()
	{
		_userInfoDataEntity = DataStoreProcessor.SharedInstance.Load<UserInfoDataEntity>(STORE_FILE_NAME, true);
		// First run: a starting stock of 1888 gold and 38 diamonds, chapter 1 level 1, both init
		// flags false and all six ability flags 0, saved at once so the record exists in storage.
		if (_userInfoDataEntity == null) {
			_userInfoDataEntity = new UserInfoDataEntity ();
            _userInfoDataEntity.bonousTime = "0000";
            _userInfoDataEntity.bonousNum = 0;
            _userInfoDataEntity.Gold = 1888;
			_userInfoDataEntity.Diamond = 38;
			_userInfoDataEntity.CurrentChapter = 1;
			_userInfoDataEntity.CurrentLevel = 1;
			_userInfoDataEntity.ZombieInit = false;
            // Left false so ChapterDataManager seeds the chapter files and then calls
            // InitChapterData.
            _userInfoDataEntity.ChapterInit = false;
			_userInfoDataEntity.EquipWuqi = EquipWuqiTypeEnum.v_bmp5;
			_userInfoDataEntity.BlomNumber = 6;
            _userInfoDataEntity.CrazyNumber = 3;
            _userInfoDataEntity.ACNumber = 5;
            _userInfoDataEntity.MedicalNumber = 6;
            _userInfoDataEntity.RevivalNumber = 3;

            UserAbilityEntity ability = new UserAbilityEntity();
            ability.HPAbility = 0;
            ability.ACAbility = 0;
            ability.zhunxin = 0;
            ability.bullet = 0;
            ability.reload = 0;
            ability.weili = 0;
            _userInfoDataEntity.abilityEntity = ability;
			Save();
		}
	}
	/// <summary>
	/// Created during type initialization, so the first access to sharedInstance, from any caller,
	/// loads or creates the record.
	/// </summary>
	private static UserInfoDataManager _userInfoDataManager = new UserInfoDataManager(); 
	public static UserInfoDataManager sharedInstance {
        get
        {
            return _userInfoDataManager;
        }
	}
	/// <summary>
	/// Returns the held entity itself, so changes made by a caller stay in memory until some method
	/// here calls Save.
	/// </summary>
	public UserInfoDataEntity Load()
	{
		return _userInfoDataEntity;
	}
	/// <summary>
	/// Writes the whole entity, so one call persists every pending field change at once.
	/// </summary>
	public void Save()
	{
		DataStoreProcessor.SharedInstance.Save<UserInfoDataEntity>(_userInfoDataEntity, STORE_FILE_NAME, true);
	}

	/// <summary>
	/// Adds number as given, with no cap or sign check, and saves.
	/// </summary>
	public void IncreaseGold(int number)
	{
		_userInfoDataEntity.Gold += number;
		Save();
	}

	/// <summary>
	/// Fails without change when the balance is short: with 1888 gold, DecreaseGold(2000) returns
	/// false, while DecreaseGold(888) leaves 1000 and saves.
	/// </summary>
	public bool DecreaseGold(int number)
	{
		if (_userInfoDataEntity.Gold < number) {
			return false;
		}
		_userInfoDataEntity.Gold -= number;
		Save();
		return true;
	}

	public void IncreaseDiamond(int number)
	{
		_userInfoDataEntity.Diamond += number;
		Save();
	}

	public bool DecreaseDiamond(int number)
	{
		if (_userInfoDataEntity.Diamond < number) {
			return false;
		}
		_userInfoDataEntity.Diamond -= number;
		Save();
		return true;
	}

	public void IncreaseBlom(int number)
	{
		_userInfoDataEntity.BlomNumber += number;
		Save();
	}

	public bool DecreaseBlom(int number)
	{
		if (_userInfoDataEntity.BlomNumber < number) {
			return false;
		}
		_userInfoDataEntity.BlomNumber -= number;
		Save();
		return true;
	}

    public void IncreaseAC(int number)
    {
        _userInfoDataEntity.ACNumber += number;
        Save();
    }

    public bool DecreaseAC(int number)
    {
        if (_userInfoDataEntity.ACNumber < number)
        {
            return false;
        }
        _userInfoDataEntity.ACNumber -= number;
        Save();
        return true;
    }

    public void IncreaseCrazy(int number)
    {
        _userInfoDataEntity.CrazyNumber += number;
        Save();
    }

    public bool DecreaseCrazy(int number)
    {
        if (_userInfoDataEntity.CrazyNumber < number)
        {
            return false;
        }
        _userInfoDataEntity.CrazyNumber -= number;
        Save();
        return true;
    }

    public void IncreaseMedical(int number)
    {
        _userInfoDataEntity.MedicalNumber += number;
        Save();
    }

    /// <summary>
    /// 增加 物品道具
    /// </summary>
    /// <param name="itemStr">待增加物品ID.</param>
    /// <param name="number">数量.</param>
    public void IncreaseItem(string itemStr, int number)
    {
        // Keys are compared exactly and case-sensitively; a key matching none of the seven leaves
        // the record unchanged.
        if (itemStr == "Gold")
        {
            IncreaseGold(number);
        }
        if (itemStr == "Diamond")
        {
            IncreaseDiamond(number);
        }
        if (itemStr == "Blom")
        {
            IncreaseBlom(number);
        }
        if (itemStr == "AC")
        {
            IncreaseAC(number);
        }
        if (itemStr == "Crazy")
        {
            IncreaseCrazy(number);
        }
        // This key, "Revial", adds to RevivalNumber.
        if (itemStr == "Revial")
        {
            IncreaseRevival(number);
        }
        if (itemStr == "Medical")
        {
            IncreaseMedical(number);
        }
    }

    /// <summary>
    /// 减少 物品道具
    /// </summary>
    /// <param name="itemStr">待减少物品ID.</param>
    /// <param name="number">数量.</param>
    public void DecreaseItem(string itemStr, int number)
    {
        // Only Gold and Diamond are handled. Other keys do nothing, and the method returns no sign
        // of whether the balance sufficed.
        if (itemStr == "Gold")
        {
            DecreaseGold(number);
        }
        if (itemStr == "Diamond")
        {
            DecreaseDiamond(number);
        }
    }

    public void GetBonous()
    {
        // bonousNum cycles through 0 to 6: from 6 it reaches 7 and is reset to 0 here.
        _userInfoDataEntity.bonousNum ++;
        if (_userInfoDataEntity.bonousNum == 7)
        {
            _userInfoDataEntity.bonousNum = 0;
        }
        // The stamp uses local time, the year then two-digit month and day: 2026/7/7 gives "20260707".
        _userInfoDataEntity.bonousTime = DateTime.Now.ToString("yyyyMMdd");
        Save();
    }

    public bool DecreaseMedical(int number)
    {
        if (_userInfoDataEntity.MedicalNumber < number)
        {
            return false;
        }
        _userInfoDataEntity.MedicalNumber -= number;
        Save();
        return true;
    }

    public void IncreaseRevival(int number)
    {
        _userInfoDataEntity.RevivalNumber += number;
        Save();
    }

    /// <summary>
    /// With RevivalNumber at 3, DecreaseRevival(3) leaves 0 and returns true; a further
    /// DecreaseRevival(1) returns false.
    /// </summary>
    public bool DecreaseRevival(int number)
    {
        if (_userInfoDataEntity.RevivalNumber < number)
        {
            return false;
        }
        _userInfoDataEntity.RevivalNumber -= number;
        Save();
        return true;
    }

	public void EnableHPAbility() {
		_userInfoDataEntity.abilityEntity.HPAbility = 1;
        Save();
	}

	public void EnableACAbility() {
        _userInfoDataEntity.abilityEntity.ACAbility = 1;
        Save();
	}

    public void EnableZhunxin() {
        _userInfoDataEntity.abilityEntity.zhunxin = 1;
        Save();
    }

    public void EnableBullet() {
        _userInfoDataEntity.abilityEntity.bullet = 1;
        Save();
    }

    public void EnableReload() {
        _userInfoDataEntity.abilityEntity.reload = 1;
        Save();
    }

    public void EnableWeili() {
        _userInfoDataEntity.abilityEntity.weili = 1;
        Save();
    }

	/// <summary>
	/// Unknown names do nothing; each known name sets its flag and saves once.
	/// </summary>
	public void EnableAbility(string ability) {
		if (ability == "HP") {
			EnableHPAbility();
		}
		if (ability == "AC") {
			EnableACAbility();
		}
        if (ability == "Zhunxin")
        {
            EnableZhunxin();
        }
        if (ability == "Bullet")
        {
            EnableBullet();
        }
        if (ability == "Reload")
        {
            EnableReload();
        }
        if (ability == "Weili")
        {
            EnableWeili();
        }
	}

	/// <summary>
	/// Any nonzero flag counts as owned; an unknown name returns false, the same as a flag not yet
	/// enabled.
	/// </summary>
	public bool OwnAbility(string ability) {
        if (ability == "HP")
        {
            if (_userInfoDataEntity.abilityEntity.HPAbility == 0)
            {
                return false;
            }
            else {
                return true;
            }
        }
        if (ability == "AC")
        {
            if (_userInfoDataEntity.abilityEntity.ACAbility == 0)
            {
                return false;
            }
            else {
                return true;
            }
        }
        if (ability == "Zhunxin")
        {
            if (_userInfoDataEntity.abilityEntity.zhunxin == 0)
            {
                return false;
            }
            else {
                return true;
            }
        }
        if (ability == "Bullet")
        {
            if (_userInfoDataEntity.abilityEntity.bullet == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        if (ability == "Reload")
        {
            if (_userInfoDataEntity.abilityEntity.reload == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        if (ability == "Weili")
        {
            if (_userInfoDataEntity.abilityEntity.weili == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        return false;
	}
    /// <summary>
    /// 更换 武器
    /// </summary>
    /// <param name="wuqi">Wuqi.</param>
    public void ReplaceWeapon(EquipWuqiTypeEnum wuqi) {
        // Saves only when the weapon actually changes, so equipping the current one writes
        // nothing.
        if (wuqi != _userInfoDataEntity.EquipWuqi) {
            _userInfoDataEntity.EquipWuqi = wuqi;
            Save();
        }
    }
	/// <summary>
	/// 初始化僵尸数据
	/// </summary>
	public void InitZombieData() {
		// Only sets and saves the flag; it creates no zombie data itself.
		_userInfoDataEntity.ZombieInit = true;
		Save ();
	}
    /// <summary>
    /// 初始化章节数据
    /// </summary>
    public void InitChapterData()
    {
        // Called by ChapterDataManager.InitChapter after the five chapter files are saved; once
        // this is stored as true, later starts skip the seeding.
        _userInfoDataEntity.ChapterInit = true;
        Save();
    }

    /// <summary>
    /// 设置关卡数据
    /// </summary>
    public void SetChapterLevel(int chapter, int level)
    {
        // Both values are stored as given, without checking them against the five chapters.
        _userInfoDataEntity.CurrentChapter = chapter;
        _userInfoDataEntity.CurrentLevel = level;
        Save();

    }

}
