/*
 * Main menu controller. Start resets the time scale, hides the bonus panel if the bonus was
 * already taken today, and makes sure a sound object exists. It also wires the banner, bottom and
 * chapter buttons, and fills in currency and item counts from user info. The shop, currency and
 * weapon buttons switch scenes, and the backpack button toggles a scale tween. A chapter button
 * spawns a ChapterMenu given the chapter id parsed from the button's name. The Android back key
 * opens the exit panel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class MainMenu : MonoBehaviour
{
	//Btn
	private Button settingBtn;
	private Button goldBtn;
	private Button diamondBtn;
	private Button shopBtn;
	private Button WeaponBtn;
	private Button backpackBtn;

	//Backpack
	private Image backpackImage;
	private Image blomImage;
	private Image medicalImage;
	private Image acImage;
	private Image revivalImage;
	private Image crazyImage;

	/// <summary>
	/// Holds which way the next backpack tween goes. It flips on every click, even while a tween is
	/// still running.
	/// </summary>
	private bool backpackShow = false;

	//Chapters
	public GameObject[] chapters;
	public GameObject chaptergo;
	public GameObject bounsPanel;

	public GameObject exitPanel;

	public GameObject sound;
	private GameObject soundgo;

	//UserInfo
	private UserInfoDataEntity _userInfoDataEntity;

	// Use this for initialization
	void Start ()
	{
		// FailMenu's cancel and PauseMenu's quit load this scene without restoring Time.timeScale,
		// so it is reset here.
		Time.timeScale = 1f;
		//Banner
		_userInfoDataEntity = UserInfoDataManager.sharedInstance.Load ();
		// Year, then two-digit month and day, so 1/12 gives "20260112" and 11/2 gives "20261102",
		// and the same day a year later is another bonus day.
		string today = DateTime.Now.ToString ("yyyyMMdd");
		// Compares as plain strings: the panel is hidden only when the stored bonousTime exactly
		// matches today's string.
		if (today == _userInfoDataEntity.bonousTime) {
			bounsPanel.SetActive (false);
		}

		soundgo = GameObject.FindWithTag ("sound");
		// The sound prefab is instantiated only when no object tagged sound exists, so coming back
		// to this scene does not add a second copy while one is still alive.
		if (soundgo == null) {
			soundgo = cf_Utility.Instantiate (sound) as GameObject;
		}

		goldBtn = transform.Find ("Banner/Gold").GetComponent<Button> ();
		diamondBtn = transform.Find ("Banner/Diamond").GetComponent<Button> ();

		EventTriggerListener.Get (goldBtn.gameObject).onClick = OnGoldClick;
		EventTriggerListener.Get (diamondBtn.gameObject).onClick = OnDiamondClick;

		//Bottom
		shopBtn = transform.Find ("Background/ShopBtn").GetComponent<Button> ();
		WeaponBtn = transform.Find ("Background/WeaponBtn").GetComponent<Button> ();
		backpackBtn = transform.Find ("Background/BackpackBtn").GetComponent<Button> ();

		EventTriggerListener.Get (shopBtn.gameObject).onClick = OnShopClick;
		EventTriggerListener.Get (WeaponBtn.gameObject).onClick = OnWeaponClick;
		EventTriggerListener.Get (backpackBtn.gameObject).onClick = OnBackpackClick;

		//Backpack
		backpackImage = transform.Find ("Background/Backpack").GetComponent<Image> ();
		blomImage = transform.Find ("Background/Backpack/Panel/Blom").GetComponent<Image> ();
		medicalImage = transform.Find ("Background/Backpack/Panel/Medical").GetComponent<Image> ();
		acImage = transform.Find ("Background/Backpack/Panel/AC").GetComponent<Image> ();
		revivalImage = transform.Find ("Background/Backpack/Panel/Revival").GetComponent<Image> ();
		crazyImage = transform.Find ("Background/Backpack/Panel/Crazy").GetComponent<Image> ();

		// Must run after the lookups above, because it reads the button and image fields they
		// fill.
		InitItemNumber ();
		//Chapters
		InitChapter ();
	}

	// Update is called once per frame
	void Update ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				exitPanel.SetActive (true);
			}
		}
	}

	//Btn event
	void OnGoldClick (GameObject go)
	{
		SceneManager.LoadScene ("ShopSence");
	}

	void OnDiamondClick (GameObject go)
	{
		SceneManager.LoadScene ("ShopSence");
	}

	void OnShopClick (GameObject go)
	{
		SceneManager.LoadScene ("ShopSence");
	}

	void OnWeaponClick (GameObject go)
	{
		SceneManager.LoadScene ("WeaponSence");
	}

	void OnBackpackClick (GameObject go)
	{
		print (backpackShow);
		if (!backpackShow) {
			// The 0.3-second linear tween toward scale one shows the backpack; the tween toward
			// zero in the else branch hides it.
			backpackImage.transform.DOScale (Vector3.one, 0.3f).SetEase (Ease.Linear);
			backpackShow = true;
		} else {
			backpackImage.transform.DOScale (Vector3.zero, 0.3f).SetEase (Ease.Linear);
			backpackShow = false;
		}
	}

	//Chapters
	private void InitChapter ()
	{
		for (int i = 1; i <= 5; i++) {
			// A chapter button is shown and clickable only when its status equals None; any other
			// status hides it.
			if (UserLevelDataManager.SharedInstance.GetChapterStatus (i) == (int)GameScoreTypeEnum.None) {
				chapters [i - 1].SetActive (true);
				EventTriggerListener.Get (chapters [i - 1]).onClick = OnChapterClick;
			} else {
				chapters [i - 1].SetActive (false);
			}
		}
	}

	private void OnChapterClick (GameObject go)
	{
		// The clicked object's name must be the chapter number, for example "3". A non-numeric
		// name makes int.Parse throw FormatException.
		int chapterId = int.Parse (go.name);

		GameObject chapter = cf_Utility.Instantiate (chaptergo) as GameObject;
		// SetParent keeps world scale by default, which can change the local scale under the new
		// parent, so localScale is reset to one next.
		chapter.transform.SetParent (transform);
		chapter.transform.localScale = Vector3.one;

		// This is set in the same call as Instantiate, before ChapterMenu.Start runs, so Start
		// sees this id.
		chapter.GetComponent<ChapterMenu> ().chapterId = chapterId;
	}

	/// <summary>
	/// Reads counts from the entity loaded in Start rather than loading it again.
	/// </summary>
	public void InitItemNumber ()
	{
		SetItemNumber (goldBtn.gameObject, _userInfoDataEntity.Gold);
		SetItemNumber (diamondBtn.gameObject, _userInfoDataEntity.Diamond);

		// A zero count hides the slot. A nonzero count writes the number, but this method never
		// sets a hidden slot active again.
		if (_userInfoDataEntity.BlomNumber == 0) {
			blomImage.gameObject.SetActive (false);
		} else {
			SetItemNumber (blomImage.gameObject, _userInfoDataEntity.BlomNumber);
		}

		if (_userInfoDataEntity.MedicalNumber == 0) {
			medicalImage.gameObject.SetActive (false);
		} else {
			SetItemNumber (medicalImage.gameObject, _userInfoDataEntity.MedicalNumber);
		}

		if (_userInfoDataEntity.ACNumber == 0) {
			acImage.gameObject.SetActive (false);
		} else {
			SetItemNumber (acImage.gameObject, _userInfoDataEntity.ACNumber);
		}

		if (_userInfoDataEntity.RevivalNumber == 0) {
			revivalImage.gameObject.SetActive (false);
		} else {
			SetItemNumber (revivalImage.gameObject, _userInfoDataEntity.RevivalNumber);
		}

		if (_userInfoDataEntity.CrazyNumber == 0) {
			crazyImage.gameObject.SetActive (false);
		} else {
			SetItemNumber (crazyImage.gameObject, _userInfoDataEntity.CrazyNumber);
		}
	}

	private void SetItemNumber (GameObject go, int number)
	{
		// Finds the child named Text under go; SetItemNumber expects it to carry a Text component.
		Transform textTransform = cf_Utility.GetTransformByNameInChildren (go.transform, "Text", false, false);
		textTransform.gameObject.GetComponent<Text> ().text = number.ToString ();
	}
}
