/*
 * Exit confirmation panel. Exit quits the application, while Cancel or the Android back key only
 * deactivates the panel, so MainMenu can show it again with SetActive(true).
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ExitMenu : MonoBehaviour
{

	private Button exitBtn;
	private Button cancelBtn;

	void Start ()
	{
		exitBtn = transform.Find ("Background/ExitBtn").GetComponent<Button> ();
		cancelBtn = transform.Find ("Background/CancelBtn").GetComponent<Button> ();

		EventTriggerListener.Get (exitBtn.gameObject).onClick = OnExitClick;
		EventTriggerListener.Get (cancelBtn.gameObject).onClick = OnCancelClick;
	}
		

	void Update ()
	{
		// On Android, KeyCode.Escape is the back button, so pressing back while the panel is open
		// hides it.
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				gameObject.SetActive (false);
			}
		}
	}

	void OnExitClick (GameObject go)
	{
		if (go == exitBtn.gameObject) {
			// Application.Quit has no effect when running in the editor.
			Application.Quit ();
		}
	}

	void OnCancelClick (GameObject go)
	{
		if (go == cancelBtn.gameObject) {
			gameObject.SetActive (false);
		}
	}
}
