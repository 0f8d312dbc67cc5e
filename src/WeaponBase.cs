using UnityEngine;

/// <summary>
/// Script on every weapon prefab. PlayMenu drives it by messages (OnFireReady, OnFireEnd,
/// OnReload, SetCrazyState), and it answers on the object named "Canvas". A reload or the
/// weapon being hidden ends the firing.
/// </summary>
public class WeaponBase : MonoBehaviour
{
	public float reloadTime = 1.5f;

	private GameObject canvas;
	private WeaponLevelEntity levelEntity;
	private bool started;
	private bool firing;
	private bool crazy;
	private int bullets;
	private float shotTimer;

	void Start ()
	{
		canvas = GameObject.Find ("Canvas");
		// The stats are those of the equipped weapon.
		levelEntity = WeaponDataManager.shareInstance.Load () [UserInfoDataManager.sharedInstance.Load ().EquipWuqi].LevelEntity;
		canvas.SendMessage ("InitBullet", DataGameConfig.DanrongList [levelEntity.Danrong - 1]);
		canvas.SendMessage ("EnableFireBtn");
		started = true;
	}

	void OnEnable ()
	{
		// Shown again after a grenade, which had disabled firing. The enable on creation comes
		// before Start and is skipped.
		if (started) {
			canvas.SendMessage ("EnableFireBtn");
		}
	}

	void OnDisable ()
	{
		// Hidden while the grenade is out: the firing ends.
		firing = false;
	}

	void Update ()
	{
		if (!firing) {
			return;
		}
		// shotTimer is 0 only right after OnFireReady, so the first shot comes on this Update
		// without counting time from before it; later, one shot per interval of game time.
		if (shotTimer > 0) {
			shotTimer -= Time.deltaTime;
		}
		while (firing && shotTimer <= 0) {
			Shoot ();
			// Crazy state halves the interval.
			shotTimer += DataGameConfig.ShesuList [levelEntity.Shesu - 1] / (crazy ? 2 : 1);
		}
	}

	void Shoot ()
	{
		canvas.SendMessage ("ReduseBullet");
		Ray ray = Camera.main.ScreenPointToRay (new Vector3 (Screen.width / 2, Screen.height / 2, 0));
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit)) {
			hit.collider.gameObject.SendMessageUpwards (hit.collider.tag == "head" ? "HeadHurt" : "BodyHurt", DataGameConfig.HuoliList [levelEntity.Huoli - 1], SendMessageOptions.DontRequireReceiver);
		}
		bullets--;
		if (bullets == 0) {
			firing = false;
		}
	}

	/// <summary>
	/// Fires until OnFireEnd or until the given bullets are spent.
	/// </summary>
	void OnFireReady (int bullet)
	{
		bullets = bullet;
		shotTimer = 0;
		firing = true;
	}

	void OnFireEnd ()
	{
		firing = false;
	}

	void OnReload ()
	{
		firing = false;
		cf_Timer.In (reloadTime, ReloadDone);
	}

	void ReloadDone ()
	{
		canvas.SendMessage ("ReloadEnd");
	}

	void SetCrazyState (bool state)
	{
		crazy = state;
	}
}
