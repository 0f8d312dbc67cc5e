/*
 * End-of-round panel that either offers a continue after death or shows a game-over or timeout
 * message with a button back to the main scene. Start loads user info once, then uses reason and
 * the player's stock to choose which child group is visible and which handlers are wired. Continue
 * restores the time scale and spends a revival or 20 diamonds. It then asks the root hierarchy to
 * refill hero HP and destroys the panel. reason has to be set before Start runs.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FailMenu : MonoBehaviour
{
	private GameObject timeout;
	private GameObject dead;

	private Button continueBtn;
	private Button cancelBtn;
	private Button quitBtn;

	private GameObject revivial;
	private GameObject diamond;

	public string reason = "dead";
	public UserInfoDataEntity _userInfoDataEntity;
	private Text timeoutText;

	void Start ()
	{
		RectTransform rect = transform as RectTransform;
		// Stretches the panel to the screen's pixel size. The cast yields null if the transform is
		// not a RectTransform.
		rect.sizeDelta = new Vector2 (Screen.width, Screen.height);

		_userInfoDataEntity = UserInfoDataManager.sharedInstance.Load ();

		timeout = transform.Find ("Background/Timeout").gameObject;
		dead = transform.Find ("Background/Dead").gameObject;
		if (reason == "dead") {
			// Continue is offered with at least one revival or at least 20 diamonds, the same cost
			// OnContinueClick deducts. With 19 diamonds and no revivals, the player gets the Game
			// Over branch instead.
			if (_userInfoDataEntity.RevivalNumber > 0 || _userInfoDataEntity.Diamond >= 20) {
				dead.SetActive (true);
				timeout.SetActive (false);

				continueBtn = transform.Find ("Background/Dead/OkBtn").GetComponent<Button> ();
				cancelBtn = transform.Find ("Background/Dead/CancelBtn").GetComponent<Button> ();

				diamond = transform.Find ("Background/Dead/Diamond").gameObject;
				revivial = transform.Find ("Background/Dead/Revivial").gameObject;

				// A revival is preferred over diamonds when both are available, matching the order
				// OnContinueClick spends them in.
				if (_userInfoDataEntity.RevivalNumber > 0) {
					diamond.SetActive (false);
					revivial.SetActive (true);
				} else {
					diamond.SetActive (true);
					revivial.SetActive (false);
				}

				EventTriggerListener.Get (continueBtn.gameObject).onClick = OnContinueClick;
				EventTriggerListener.Get (cancelBtn.gameObject).onClick = OnCancelClick;
			} else {
				dead.SetActive (false);
				timeout.SetActive (true);

				timeoutText = cf_Utility.GetTransformByNameInChildren (timeout.transform, "Text", false, false).GetComponent<Text>();
				timeoutText.text = "Game Over !";

				cancelBtn = transform.Find ("Background/Timeout/OkBtn").GetComponent<Button> ();
				EventTriggerListener.Get (cancelBtn.gameObject).onClick = OnCancelClick;	

			}

		} else if (reason == "timeout") {
			dead.SetActive (false);
			timeout.SetActive (true);
			cancelBtn = transform.Find ("Background/Timeout/OkBtn").GetComponent<Button> ();
			EventTriggerListener.Get (cancelBtn.gameObject).onClick = OnCancelClick;	
		}
	}
		

	void Update ()
	{

	}

	void OnContinueClick (GameObject go)
	{
		Time.timeScale = 1f;
		// Decides using the entity cached in Start, so the cost charged matches the icon that
		// Start showed.
		if (_userInfoDataEntity.RevivalNumber > 0) {
			UserInfoDataManager.sharedInstance.DecreaseRevival (1);
		} else {
			UserInfoDataManager.sharedInstance.DecreaseDiamond (20);
		}

		// DontRequireReceiver avoids an error when nothing under the root implements fullHeroHp.
		transform.root.SendMessage ("fullHeroHp", SendMessageOptions.DontRequireReceiver);

		cf_Utility.Destroy (gameObject);
	}

	void OnCancelClick (GameObject go)
	{
		SceneManager.LoadScene ("MainSence");
	}
}
