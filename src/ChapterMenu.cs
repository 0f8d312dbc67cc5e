/*
 * Chapter detail panel that lets the player page through days 1 to 5 of one chapter, showing its
 * name, title, summary, a picture and a done marker, and then start the chosen day. chapterId must
 * be set before Start runs, as MainMenu does right after instantiating this panel. Start picks the
 * starting day, and LoadPanel loads the chapter data once. After that, NextOrBackShow and
 * ShowSencePic refresh the buttons and the picture each time levelId changes. Play saves the
 * chapter and day to user info and loads the loading scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChapterMenu : MonoBehaviour
{
	//chapter
	public int chapterId = 0;
	private int levelId = 0;

	private Button playBtn;
	private Button closeBtn;
	private Button nextBtn;
	private Button backBtn;

	private Text nameText;
	private Text titleText;
	private Text sumanyText;
	private Image levelImage;
	private Image done;

	//Chapter
	private ChapterEntity chapterEntity;
	private GameObject sound;

	void Start ()
	{
		sound = GameObject.FindGameObjectWithTag ("sound");

		playBtn = transform.Find ("Background/PlayBtn").GetComponent<Button>();
		closeBtn = transform.Find ("Background/CloseBtn").GetComponent<Button> ();
		nextBtn = transform.Find ("Background/NextBtn").GetComponent<Button> ();
		backBtn = transform.Find ("Background/BackBtn").GetComponent<Button> ();

		EventTriggerListener.Get (playBtn.gameObject).onClick = OnPlayClick;
		EventTriggerListener.Get (closeBtn.gameObject).onClick = OnCloseClick;
		EventTriggerListener.Get (nextBtn.gameObject).onClick = OnNextClick;
		EventTriggerListener.Get (backBtn.gameObject).onClick = OnBackClick;

		nameText = transform.Find ("Background/ChapterName").GetComponent<Text> ();
		titleText = transform.Find ("Background/Title").GetComponent<Text> ();
		sumanyText = transform.Find ("Background/Sumany").GetComponent<Text> ();
		levelImage = transform.Find ("Background/LevelImage").GetComponent<Image>();

		done = transform.Find ("Background/Done").GetComponent<Image> ();
	
		// Picks the last day before the first locked one. If day 3 is the first locked day,
		// levelId becomes 2. If none of days 1 to 5 is locked, it stays 5. If day 1 is locked, i -
		// 1 gives 0, and the next line raises it to 1.
		levelId = 5;
		for (int i = 1; i <= 5; i++) {
			int status = UserLevelDataManager.SharedInstance.GetLevelStatus (chapterId, i);
			if (status == (int)GameScoreTypeEnum.Locked) {
				levelId = i - 1;
				break;
			}
		}
		levelId = (levelId > 0) ? levelId : 1;

		LoadPanel ();
	}
		
	void Update ()
	{
	
	}

	void LoadPanel ()
	{
		chapterEntity = ChapterDataManager.SharedInstance.Load (chapterId);
		// NextOrBackShow below ends in ShowSencePic, which rewrites nameText in its own format, so
		// this text is replaced at once.
		nameText.text = chapterEntity.Name + " : Day " + levelId;
		titleText.text = chapterEntity.title;
		sumanyText.text = chapterEntity.summary;

		// This call must follow the Load above, because ShowSencePic reads chapterEntity.Name.
		NextOrBackShow (levelId);
	}

	void OnNextClick (GameObject go)
	{
		if (go == nextBtn.gameObject) {
			// No upper bound is checked here. Next is only clickable while NextOrBackShow keeps it
			// visible, which depends on day lid + 1 not being reported Locked.
			levelId += 1;

			NextOrBackShow (levelId);
		}
	}

	void OnBackClick (GameObject go)
	{
		if (go == backBtn.gameObject) {
			levelId -= 1;
			NextOrBackShow (levelId);
		}
	}

	void NextOrBackShow (int lid)
	{
		// Hiding Back on day 1 keeps back clicks from taking levelId below 1.
		if (lid == 1) {
			backBtn.gameObject.SetActive (false);
		} else {
			backBtn.gameObject.SetActive (true);
		}

		// This queries the following day. On day 5 it asks about day 6, so whether Next stays
		// visible there depends on what GetLevelStatus returns for that day.
		int status = UserLevelDataManager.SharedInstance.GetLevelStatus (chapterId, lid + 1);
		if (status == (int)GameScoreTypeEnum.Locked) {
			nextBtn.gameObject.SetActive (false);
		} else {
			nextBtn.gameObject.SetActive (true);
		}

		ShowSencePic (lid);
	}


	void OnPlayClick (GameObject go)
	{
		if (go == playBtn.gameObject) {
			// Destroys the object tagged sound, found in Start, before the scene change.
			cf_Utility.Destroy (sound);
			UserInfoDataManager.sharedInstance.SetChapterLevel (chapterId,levelId);
			SceneManager.LoadScene("LoadGameSence");
		}
	}

	void OnCloseClick (GameObject go)
	{
		if (go == closeBtn.gameObject) {
			cf_Utility.Destroy (gameObject);
		}
	}


	void ShowSencePic (int lid)
	{
		// The picture index cycles through 1 to 7. Chapter 2, day 3 gives (2+3)%7+1 = 6, loading
		// MenuPic/level6. Chapter 3, day 5 gives 8%7+1 = 2.
		int index = (chapterId + lid) % 7 + 1;

		levelImage.overrideSprite = Resources.Load ("MenuPic/level" + index, typeof(Sprite)) as Sprite;

		nameText.text = chapterEntity.Name + ":Day " + lid;

		int status = UserLevelDataManager.SharedInstance.GetLevelStatus (chapterId, lid);
		// Only the Done status shows the marker; every other status hides it.
		if (status == (int)GameScoreTypeEnum.Done) {
			done.gameObject.SetActive (true);
		} else {
			done.gameObject.SetActive (false);
		}
	}
}
