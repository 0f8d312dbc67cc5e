/// <summary>
/// Which chapters and days are Locked, open (None) or Done, saved encrypted.
/// </summary>
public class UserLevelDataManager
{
	private const string STORE_FILE_NAME = "UserLevelData";
	private UserLevelDataEntity _userLevelDataEntity;

	/// <summary>
	/// A missing file gives chapter 1 and its day 1 open, everything else Locked, saved at once.
	/// </summary>
	public UserLevelDataManager()
	{
		_userLevelDataEntity = DataStoreProcessor.SharedInstance.Load<UserLevelDataEntity>(STORE_FILE_NAME, true);
		if (_userLevelDataEntity == null) {
			_userLevelDataEntity = new UserLevelDataEntity();
			// Locked is 0, so new arrays start all Locked.
			_userLevelDataEntity.ChapterStatus = new int[5];
			_userLevelDataEntity.LevelStatus = new int[25];
			_userLevelDataEntity.ChapterStatus[0] = (int)GameScoreTypeEnum.None;
			_userLevelDataEntity.LevelStatus[0] = (int)GameScoreTypeEnum.None;
			Save();
		}
	}
	private static UserLevelDataManager _userLevelDataManager = new UserLevelDataManager();
	public static UserLevelDataManager SharedInstance {
		get
		{
			return _userLevelDataManager;
		}
	}

	private void Save()
	{
		DataStoreProcessor.SharedInstance.Save<UserLevelDataEntity>(_userLevelDataEntity, STORE_FILE_NAME, true);
	}

	/// <summary>
	/// Locked or None; a chapter outside 1 to 5 is Locked.
	/// </summary>
	public int GetChapterStatus(int chapter)
	{
		if (chapter < 1 || chapter > 5) {
			return (int)GameScoreTypeEnum.Locked;
		}
		return _userLevelDataEntity.ChapterStatus[chapter - 1];
	}

	/// <summary>
	/// Locked, None or Done; a chapter or day outside 1 to 5 is Locked.
	/// </summary>
	public int GetLevelStatus(int chapter, int day)
	{
		if (chapter < 1 || chapter > 5 || day < 1 || day > 5) {
			return (int)GameScoreTypeEnum.Locked;
		}
		return _userLevelDataEntity.LevelStatus[(chapter - 1) * 5 + day - 1];
	}

	/// <summary>
	/// Marks a won day Done and opens the next day, or after day 5 the next chapter and its day 1.
	/// Chapters never become Done.
	/// </summary>
	public void PassLevel(int chapter, int day)
	{
		_userLevelDataEntity.LevelStatus[(chapter - 1) * 5 + day - 1] = (int)GameScoreTypeEnum.Done;
		if (day < 5) {
			Open(_userLevelDataEntity.LevelStatus, (chapter - 1) * 5 + day);
		} else if (chapter < 5) {
			Open(_userLevelDataEntity.ChapterStatus, chapter);
			Open(_userLevelDataEntity.LevelStatus, chapter * 5);
		}
		Save();
	}

	/// <summary>
	/// Only a Locked entry becomes None, so Done is never downgraded.
	/// </summary>
	private void Open(int[] status, int index)
	{
		if (status[index] == (int)GameScoreTypeEnum.Locked) {
			status[index] = (int)GameScoreTypeEnum.None;
		}
	}
}
