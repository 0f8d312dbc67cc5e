using UnityEngine;

/// <summary>
/// Scale (mirrored, 8–16) and roll (0–90°) are re-randomized every frame so the flash flickers.
/// </summary>
public class MuzzleFlashAnimate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        //只有缩放和旋转是随机的
        transform.localScale = -Vector3.one * UnityEngine.Random.Range(8.0f, 16.0f);
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, UnityEngine.Random.Range(0.0f, 90.0f));
	}
}
