/*
 * Seeds five chapter records into storage on first use and reads them back by number. The
 * constructor, run once through the static SharedInstance field, loads the stored user info. When
 * none exists or its ChapterInit flag is false, it calls InitChapter. InitChapter saves one
 * ChapterEntity per file, named chapter_1 to chapter_5, and then sets the flag through
 * UserInfoDataManager, so later starts skip the seeding. Load only reads and never creates a
 * missing chapter.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 
/// 关卡数据管理，关卡用章节区分，整个关卡一共5章。
/// </summary>
public class ChapterDataManager
{
    
    /// <summary>
    /// Same storage name UserInfoDataManager uses, so this reads the record that manager writes.
    /// </summary>
    private const string USER_INFO_FILE = "UserInfoData";
	/// <summary>
	/// The user info entity.
	/// </summary>
	private UserInfoDataEntity _userInfoDataEntity;
    /// <summary>
	/// The chapter data manager.
	/// </summary>
	public ChapterDataManager()
	{
		// Only the ChapterInit flag of this copy is read; the flag is later set on
		// UserInfoDataManager's own loaded copy, not on this field.
		_userInfoDataEntity = DataStoreProcessor.SharedInstance.Load<UserInfoDataEntity>(USER_INFO_FILE, true);
        // A null result covers a run with no saved user info; the flag check covers saved info
        // whose chapters were never seeded.
        if (_userInfoDataEntity == null || !_userInfoDataEntity.ChapterInit)
        {
            this.InitChapter();
        }
	}
	/// <summary>
	/// Built during type initialization, so the first touch of SharedInstance already runs the
	/// seeding check in the constructor.
	/// </summary>
	private static ChapterDataManager _chapterDataManager = new ChapterDataManager(); 
	public static ChapterDataManager SharedInstance {
        get
        {
            return _chapterDataManager;
        }
	}

    /// <summary>
    /// 读取章节信息
    /// </summary>
    /// <param name="chapterID">读取章节序号</param>
    public ChapterEntity Load(int chapterID)
    {
        // Chapter 3 maps to "chapter_3"; IDs outside 1 to 5 name files that InitChapter never
        // writes.
        string file = string.Format("chapter_{0}", chapterID);
        return DataStoreProcessor.SharedInstance.Load<ChapterEntity>(file, true);
    }

    private void InitChapter()
    {
        // Each pass matches exactly one of the five if blocks below, so one chapter file is
        // written per value of i.
        for (int i = 1; i <= 5; i++)
        {
            if (i == 1)
            {
                ChapterEntity chapter = new ChapterEntity();
                chapter.Name = "Zombie Awake";
                chapter.title = "The Awakening";
                chapter.summary = "July 7th, 23km from NVRC’s Northwest lab, a group of zombies unexpectedly appear in our town. They hunt down every one of us in their sight, no one can ever escape. It’s time for us to take arms.";
                // The name must match the pattern in Load, or the saved chapter would never be
                // found.
                string fileName = string.Format("chapter_{0}", i);
                DataStoreProcessor.SharedInstance.Save<ChapterEntity>(chapter, fileName, true);
            }
            if (i == 2)
            {
                ChapterEntity chapter = new ChapterEntity();
                chapter.Name = "Zombie Era";
                chapter.title = "The Rise of Zombies";
                chapter.summary = "July 15th, only one fourth of the residents evacuate to Ogden which is the nearest city and sanctuary to our town. They built a huge concrete circle as a wall against the zombie army. In the same time, we are informed that 86% of the cities are under attack.";
                string fileName = string.Format("chapter_{0}", i);
                DataStoreProcessor.SharedInstance.Save<ChapterEntity>(chapter, fileName, true);
            }
            if (i == 3)
            {
                ChapterEntity chapter = new ChapterEntity();
                chapter.Name = "Blood Hunting";
                chapter.title = "Big Siege";
                chapter.summary = "Ogden, as the pioneer of zombie resistence, its method of isolation is widely used. But a new problem comes, we isolate zombies and ourselves are also isolated in the meantime. Though we block the zombies out, we still have no clue how to deal with them, our supply is reducing day after day. We have to do something.";
                string fileName = string.Format("chapter_{0}", i);
                DataStoreProcessor.SharedInstance.Save<ChapterEntity>(chapter, fileName, true);
            }
            if (i == 4)
            {
                ChapterEntity chapter = new ChapterEntity();
                chapter.Name = "Zombie War";
                chapter.title = "War!";
                chapter.summary = "September 18th, the Human Command Center makes a decision that we fight back in no time. After 60 days of observation, we find that the amount of zombies is hardly decreased. We have to break out and fight, we need to find our way to survive.";
                string fileName = string.Format("chapter_{0}", i);
                DataStoreProcessor.SharedInstance.Save<ChapterEntity>(chapter, fileName, true);
            }
            if (i == 5)
            {
                ChapterEntity chapter = new ChapterEntity();
                chapter.Name = "Breaking Through";
                chapter.title = "Survive";
                chapter.summary = "November 21st, 2 months after the Breakout Claim, we finally know that it’s impossible to eliminate all zombies, we have to retreat to circles, the only thing that can protect us. But how long can we stay in the sanctuary, we don’t know. We are counting on that zombies can never break the wall or get over it…";
                string fileName = string.Format("chapter_{0}", i);
                DataStoreProcessor.SharedInstance.Save<ChapterEntity>(chapter, fileName, true);
            }
        }
        // Runs after all five saves. First access to UserInfoDataManager.sharedInstance also
        // creates and saves default user info when none exists, and this call then sets
        // ChapterInit to true and saves again.
        UserInfoDataManager.sharedInstance.InitChapterData();
    }
}
