using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Victory dialog; time, kill and headshot must be set before Start, as PlayMenu.MissionComplete
/// does straight after instantiating.
/// </summary>
public class VectoryMenu : MonoBehaviour
{
	public string time;
	public int kill;
	public int headshot;

	private Button okBtn;

	void Start ()
	{
		RectTransform rect = transform as RectTransform;
		// Stretches the dialog to the full screen so it blocks input behind it.
		rect.sizeDelta = new Vector2 (Screen.width, Screen.height);

		transform.Find ("Background/Time").GetComponent<Text> ().text = time;
		transform.Find ("Background/Kill").GetComponent<Text> ().text = kill.ToString ();
		transform.Find ("Background/Headshot").GetComponent<Text> ().text = headshot.ToString ();

		// Records the day being played as won, which opens the next one.
		UserInfoDataEntity userInfoDataEntity = UserInfoDataManager.sharedInstance.Load ();
		UserLevelDataManager.SharedInstance.PassLevel (userInfoDataEntity.CurrentChapter, userInfoDataEntity.CurrentLevel);

		okBtn = transform.Find ("Background/OkBtn").GetComponent<Button> ();
		EventTriggerListener.Get (okBtn.gameObject).onClick = OnOkClick;
	}

	void OnOkClick (GameObject go)
	{
		SceneManager.LoadScene ("MainSence");
	}
}
