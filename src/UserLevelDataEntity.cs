/// <summary>
/// Saved progress; every value is a GameScoreTypeEnum number.
/// </summary>
public class UserLevelDataEntity
{
	/// <summary>
	/// Five entries, index chapter - 1.
	/// </summary>
	public int[] ChapterStatus;
	/// <summary>
	/// 25 entries, index (chapter - 1) * 5 + day - 1.
	/// </summary>
	public int[] LevelStatus;

	public UserLevelDataEntity()
	{
	}
}
