/// <summary>
/// Level data for five chapters of five days, one encrypted file per day, named like
/// "level_1_1".
/// </summary>
public class UserLevelManager
{
	/// <summary>
	/// Writes the level files once, while the profile's ZombieInit is still false.
	/// </summary>
	public UserLevelManager()
	{
		if (!UserInfoDataManager.sharedInstance.Load().ZombieInit) {
			this.InitLevel();
		}
	}
	private static UserLevelManager _userLevelManager = new UserLevelManager();
	public static UserLevelManager SharedInstance {
		get
		{
			return _userLevelManager;
		}
	}

	public LevelEntity Load(int chapter, int day)
	{
		string file = string.Format("level_{0}_{1}", chapter, day);
		return DataStoreProcessor.SharedInstance.Load<LevelEntity>(file, true);
	}

	private void InitLevel()
	{
		for (int chapter = 1; chapter <= 5; chapter++) {
			for (int day = 1; day <= 5; day++) {
				LevelEntity level = new LevelEntity();
				level.ChapterID = chapter;
				level.LevelID = day;
				// WaveCount is chapter plus day: LoadZombie runs waves 1 to WaveCount-1 as normal
				// waves and the last as the boss, so chapter 1 day 1 has one normal wave and the boss.
				level.WaveCount = chapter + day;
				string fileName = string.Format("level_{0}_{1}", chapter, day);
				DataStoreProcessor.SharedInstance.Save<LevelEntity>(level, fileName, true);
			}
		}
		UserInfoDataManager.sharedInstance.InitZombieData();
	}
}
