/*
 * Pause panel. Resume sets Time.timeScale back to 1 and hides the panel, and Quit loads the main
 * scene. Each handler ignores senders other than its own button.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
	private Button resumeBtn;
	private Button quitBtn;

	void Start()
	{
		resumeBtn = transform.Find ("Background/ResumeBtn").GetComponent<Button> ();
		quitBtn = transform.Find ("Background/QuitBtn").GetComponent<Button> ();

		EventTriggerListener.Get (resumeBtn.gameObject).onClick = OnResumeClick;
		EventTriggerListener.Get (quitBtn.gameObject).onClick = OnQuitClick;
	}

	void Update() 
	{

	}

	void OnResumeClick(GameObject go)
	{
		if (go == resumeBtn.gameObject) {
			Time.timeScale = 1f;
			gameObject.SetActive (false);
		}
	}

	void OnQuitClick(GameObject go)
	{
		if(go == quitBtn.gameObject)
		{
			// The time scale is not restored here; MainMenu.Start sets it back to 1 when the main
			// scene loads.
			SceneManager.LoadScene ("MainSence");
		}
	}

}
