// Unity's part of the game: the scenes and prefabs, built in code in their plainest form, with
// only the objects, names, paths, components, tags, layers and field values that the scripts look
// up, set or send to, registered under the names that SceneManager.LoadScene and Resources.Load use.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Names of the chapter objects made under Canvas/Chapters; menu.chapters keeps this order, so
	/// chapter "1" is element 0, the object the tests click as Canvas/Chapters/1.
	/// </summary>
	static readonly string [] Chapters = { "1", "2", "3", "4", "5" };
	/// <summary>
	/// Each name becomes Background/Backpack/Panel/&lt;name&gt; with an Image and a Text child, so
	/// the backpack lists the items in this order.
	/// </summary>
	static readonly string [] Items = { "Blom", "Medical", "AC", "Revival", "Crazy" };

	/// <summary>
	/// Hands the four scene builders over as method groups without running them, then builds the
	/// prefabs that no scene owns: one weapon per EquipWuqiTypeEnum value, filed under "Weapon/"
	/// plus the value's name, with a WeaponBase and a MuzzleFlash child, and the BuyConfirmMenu
	/// with its ChargePage children.
	/// </summary>
	public static void Register ()
	{
		Engine.RegisterScene ("MainSence", MainSence);
		Engine.RegisterScene ("ShopSence", ShopSence);
		Engine.RegisterScene ("WeaponSence", WeaponSence);
		Engine.RegisterScene ("LoadGameSence", LoadGameSence);
		// Enum.GetValues gives the values in ascending numeric order, and ToString gives each
		// declared name, which serves as both the object name and the end of the prefab path.
		foreach (EquipWuqiTypeEnum type in Enum.GetValues (typeof (EquipWuqiTypeEnum))) {
			GameObject weapon = Engine.Prefab (new GameObject (type.ToString ()), "Weapon/" + type);
			weapon.AddComponent<WeaponBase> ();
			Make (weapon, "MuzzleFlash", typeof (MuzzleFlashAnimate));
		}
		GameObject buy = Engine.Prefab (new GameObject ("BuyConfirmMenu"), "BuyConfirmMenu");
		buy.AddComponent<BuyConfirmMenu> ();
		ChargePage (buy);
	}

	/// <summary>Makes the object at path under parent (a new root without one), with each missing
	/// object on the way, and adds the components to it.</summary>
	public static GameObject Make (GameObject parent, string path, params Type [] components)
	{
		GameObject go = parent;
		// Each segment is looked up among the current object's children by exact name, inactive
		// ones included, and made only if absent, so repeated calls with one path return the same
		// object; Add<Button>(canvas, "Background/ShopBtn") and then "Background/WeaponBtn" share
		// one Background.
		foreach (string name in path.Split ('/')) {
			// With a null parent the first segment is never looked up, so Make(null, "Canvas")
			// makes a new root on every call, even when a root of that name exists.
			Transform found = go == null ? null : go.transform.Find (name);
			if (found == null) {
				GameObject made = new GameObject (name);
				if (go != null) {
					// false keeps the new object's local values as made (zero position, identity
					// rotation, unit scale) instead of converting world values.
					made.transform.SetParent (go.transform, false);
				}
				go = made;
			} else {
				go = found.gameObject;
			}
		}
		foreach (Type type in components) {
			// AddComponent<T> is called through reflection because the types arrive at run time;
			// this needs GameObject to have one public method named AddComponent, and each type
			// must derive from Component and have a parameterless constructor, or
			// MakeGenericMethod throws ArgumentException. The components are added again on each
			// call, even when the object already existed.
			typeof (GameObject).GetMethod ("AddComponent").MakeGenericMethod (type).Invoke (go, null);
		}
		return go;
	}

	static T Add<T> (GameObject parent, string path) where T : Component, new()
	{
		// Goes through Make with no components, so the path is reused or made, then adds exactly
		// one T and returns it for setting fields in place.
		return Make (parent, path).AddComponent<T> ();
	}

	/// <summary>A button with a Text child named Text.</summary>
	static GameObject Labelled (GameObject parent, string path, params Type [] components)
	{
		// The listed components go on the object itself and the Text on its child named Text; the
		// BonusPanel text is set through that child name.
		GameObject go = Make (parent, path, components);
		Add<Text> (go, "Text");
		return go;
	}

	static AudioClip Clip (string name)
	{
		// The clip carries only a name, and the name is all the tests see, as in "Canvas playing
		// three".
		return new AudioClip { name = name };
	}

	static void Music (GameObject go, string clip)
	{
		AudioSource music = go.AddComponent<AudioSource> ();
		music.clip = Clip (clip);
		music.Play ();
	}

	static void ChargePage (GameObject prompt)
	{
		// The same five children make up both confirm prompts, BuyConfirmMenu here and
		// WeaponConfirmMenu in WeaponSence.
		Add<Text> (prompt, "ChargePage/Text");
		Add<Image> (prompt, "ChargePage/PriceType");
		Add<Text> (prompt, "ChargePage/Price");
		Add<Button> (prompt, "ChargePage/BuyBtn");
		Add<Button> (prompt, "ChargePage/CancelBtn");
	}

	/// <summary>The banner's balances, each a Text child of Banner/Gold and Banner/Diamond.</summary>
	static void Banner (GameObject canvas, params Type [] components)
	{
		// Components go on Gold and Diamond themselves, not on their Text: the main menu passes
		// Button so the balances can be clicked, while the shop and weapon scenes pass none.
		Labelled (canvas, "Banner/Gold", components);
		Labelled (canvas, "Banner/Diamond", components);
	}

	static void MainSence ()
	{
		GameObject canvas = Make (null, "Canvas");
		MainMenu menu = canvas.AddComponent<MainMenu> ();
		Banner (canvas, typeof (Button));
		foreach (string button in new [] { "ShopBtn", "WeaponBtn", "BackpackBtn" }) {
			Add<Button> (canvas, "Background/" + button);
		}
		// Zero scale hides the backpack while it stays active, so activeInHierarchy and
		// GameObject.Find still see it.
		Add<Image> (canvas, "Background/Backpack").transform.localScale = Vector3.zero;
		foreach (string item in Items) {
			Labelled (canvas, "Background/Backpack/Panel/" + item, typeof (Image));
		}
		// Array.ConvertAll keeps the order of Chapters.
		menu.chapters = Array.ConvertAll (Chapters, chapter => Make (canvas, "Chapters/" + chapter));
		menu.bounsPanel = Labelled (canvas, "BonusPanel");
		menu.bounsPanel.transform.Find ("Text").GetComponent<Text> ().text = "Daily bonus";
		menu.exitPanel = Make (canvas, "ExitPanel", typeof (ExitMenu));
		Add<Button> (menu.exitPanel, "Background/ExitBtn");
		Add<Button> (menu.exitPanel, "Background/CancelBtn");
		// Deactivated only after its buttons exist, so the panel and its children start hidden.
		menu.exitPanel.SetActive (false);

		menu.sound = Engine.Prefab (new GameObject ("Sound"));
		menu.sound.tag = "sound";
		Music (menu.sound, "menu music");

		// Both sound and chaptergo are prefabs held by the menu; the tests reach the chapter panel
		// only as ChapterPanel(Clone) under Canvas.
		menu.chaptergo = Engine.Prefab (new GameObject ("ChapterPanel"));
		menu.chaptergo.AddComponent<ChapterMenu> ();
		foreach (string button in new [] { "PlayBtn", "CloseBtn", "NextBtn", "BackBtn" }) {
			Add<Button> (menu.chaptergo, "Background/" + button);
		}
		foreach (string text in new [] { "ChapterName", "Title", "Sumany" }) {
			Add<Text> (menu.chaptergo, "Background/" + text);
		}
		Add<Image> (menu.chaptergo, "Background/LevelImage");
		Add<Image> (menu.chaptergo, "Background/Done");
	}

	static void ShopSence ()
	{
		GameObject canvas = Make (null, "Canvas");
		ShopMenu menu = canvas.AddComponent<ShopMenu> ();
		// BackBtn is made before Banner runs, so Gold and Diamond join the same Banner object.
		Add<Button> (canvas, "Banner/BackBtn");
		Banner (canvas);
		foreach (string button in new [] { "BankBtn", "ItemBtn", "BoostBtn" }) {
			Add<Button> (canvas, "Background/Left/Panel/" + button);
		}
		// The three right-hand panels are empty objects that the menu holds by reference.
		menu.bankRect = Make (canvas, "Background/Right/Bank");
		menu.itemRect = Make (canvas, "Background/Right/Item");
		menu.boostRect = Make (canvas, "Background/Right/Boost");
	}

	static void WeaponSence ()
	{
		GameObject canvas = Make (null, "Canvas");
		WeaponMenu menu = canvas.AddComponent<WeaponMenu> ();
		// The path is spelled "Backgound" throughout this scene, and the tests click
		// Canvas/Backgound/..., so a respelling must change both.
		menu.weaponList = Make (canvas, "Backgound/WeaponList").transform;
		foreach (EquipWuqiTypeEnum type in Enum.GetValues (typeof (EquipWuqiTypeEnum))) {
			// One button per enum value, named as the value and holding LockPic and EquipPic
			// images; the tests click v_bgalil here.
			GameObject button = Make (menu.weaponList.gameObject, type.ToString (), typeof (Button));
			Add<Image> (button, "LockPic");
			Add<Image> (button, "EquipPic");
		}
		Add<Button> (canvas, "Banner/BackBtn");
		Banner (canvas);
		Add<Image> (canvas, "Backgound/WeaponShow");
		Add<Text> (canvas, "Backgound/WeaponEntity/Name");
		Add<Text> (canvas, "Backgound/WeaponEntity/Sumline");
		foreach (string bar in new [] { "Danrong", "Zhunxin", "Shesu", "Huoli" }) {
			// Each of the four bars is an object holding an Image named Level.
			Add<Image> (canvas, "Backgound/WeaponEntity/" + bar + "/Level");
		}
		Add<Button> (canvas, "Backgound/WeaponEntity/BuyBtn");
		Add<Button> (canvas, "Backgound/WeaponEntity/UpPanel/UpgradeBtn");
		Add<Button> (canvas, "Backgound/WeaponEntity/UpPanel/EquipBtn");
		Add<Image> (canvas, "Backgound/WeaponEntity/PriceType");
		Add<Text> (canvas, "Backgound/WeaponEntity/PriceType/Price");
		// Four price-type sprites, told apart only by name, for the menu to choose between.
		menu.goldpf = new Sprite { name = "Gold" };
		menu.diamondpf = new Sprite { name = "Diamond" };
		menu.dollarpf = new Sprite { name = "Dollar" };
		menu.yuanpf = new Sprite { name = "Yuan" };
		menu.confirmPanel = Engine.Prefab (new GameObject ("WeaponConfirmMenu"));
		menu.confirmPanel.AddComponent<WeaponConfirmMenu> ();
		// The weapon confirm prefab gets the same ChargePage layout as BuyConfirmMenu.
		ChargePage (menu.confirmPanel);
	}

	static void LoadGameSence ()
	{
		// The player's side first, so that the weapon exists when PlayMenu starts.
		GameObject player = Make (null, "Player");
		// The camera is the hero object itself, tagged MainCamera and placed 1.6 units above the
		// Player root.
		GameObject hero = Make (player, "Hero", typeof (Camera));
		hero.tag = "MainCamera";
		hero.transform.localPosition = new Vector3 (0, 1.6f, 0);
		// LoadWeapon sits on machineGun, offset right, down and forward of the camera; grenadePos
		// is its child and moves with the gun.
		GameObject machineGun = Make (hero, "machineGun", typeof (LoadWeapon));
		machineGun.transform.localPosition = new Vector3 (0.3f, -0.3f, 0.5f);
		GameObject grenadePos = Make (machineGun, "grenadePos");

		GameObject ground = Make (null, "Ground", typeof (Collider));
		ground.layer = 28;
		Music (Make (null, "Sorround"), "sorround");

		// The canvas's own AudioSource plays the countdown clips, which the tests see as "Canvas
		// playing three".
		GameObject canvas = Make (null, "Canvas", typeof (AudioSource));
		PlayMenu play = canvas.AddComponent<PlayMenu> ();
		play.machineGun = machineGun;
		play.grenadePos = grenadePos;
		play.fightPanel = Make (canvas, "FightPanel");
		foreach (string button in new [] { "PauseBtn", "FireBtn", "ReloadBtn" }) {
			Add<Button> (play.fightPanel, button);
		}
		foreach (string button in new [] { "BlomBtn", "MedicalBtn", "CrazyBtn" }) {
			// Each item button is a Button with a Text child for its count and an Image child
			// named Circle; the tests read the Circle's fill during a cooldown.
			Add<Image> (Labelled (play.fightPanel, button, typeof (Button)), "Circle");
		}
		Add<Image> (Labelled (play.fightPanel, "WeaponBtn", typeof (Button)), "Image");
		// HP starts full at 1, the value the tests check after a heal.
		Add<Slider> (play.fightPanel, "HPAC/HPSlider").value = 1;
		Add<Slider> (play.fightPanel, "HPAC/ACSlider");
		foreach (string image in new [] { "Number", "BaotouImage", "HurtImage" }) {
			Add<Image> (play.fightPanel, image);
		}
		// The clock starts at 03:00; the tests see 02:59 once the countdown has ended.
		Add<Text> (play.fightPanel, "TimeImage/Text").text = "03:00";
		// numberClip and numberTx run in parallel: element 0 is clip "one" with texture "1".
		play.numberClip = new [] { Clip ("one"), Clip ("two"), Clip ("three") };
		play.numberTx = new [] { new Texture2D { name = "1" }, new Texture2D { name = "2" }, new Texture2D { name = "3" } };
		play.headshotClip = Clip ("headshot");

		play.pausePanel = Make (canvas, "PausePanel", typeof (PauseMenu));
		Add<Button> (play.pausePanel, "Background/ResumeBtn");
		Add<Button> (play.pausePanel, "Background/QuitBtn");
		play.pausePanel.SetActive (false);

		play.failPanel = Engine.Prefab (new GameObject ("FailPanel"));
		// The RectTransform replaces the Transform before any child is made, so the panel's
		// children hang under it.
		play.failPanel.AddComponent<RectTransform> ();
		play.failPanel.AddComponent<FailMenu> ();
		Add<Text> (play.failPanel, "Background/Timeout/Text").text = "Time out !";
		Add<Button> (play.failPanel, "Background/Timeout/OkBtn");
		foreach (string child in new [] { "OkBtn", "CancelBtn" }) {
			Add<Button> (play.failPanel, "Background/Dead/" + child);
		}
		// Starting texts of the death prompt; the tests expect Diamond "20" on the first defeat
		// with no revival item left.
		Add<Text> (play.failPanel, "Background/Dead/Diamond").text = "20";
		Add<Text> (play.failPanel, "Background/Dead/Revivial").text = "1";

		play.vectoryPanel = Engine.Prefab (new GameObject ("VectoryPanel"));
		play.vectoryPanel.AddComponent<RectTransform> ();
		play.vectoryPanel.AddComponent<VectoryMenu> ();
		foreach (string text in new [] { "Time", "Kill", "Headshot" }) {
			Add<Text> (play.vectoryPanel, "Background/" + text);
		}
		Add<Button> (play.vectoryPanel, "Background/OkBtn");

		play.grenade = Engine.Prefab (new GameObject ("Grenade"));
		play.grenade.AddComponent<Animator> ();
		BlomBase blom = play.grenade.AddComponent<BlomBase> ();
		blom.ThrowPoint = Make (play.grenade, "ThrowPoint").transform;
		blom.ThrowPoint.localPosition = new Vector3 (0, 0, 0.5f);
		// Grenade throws WGrenade from ThrowPoint, half a unit ahead, and WGrenade's Baozha spawns
		// Explosion; all three are prefabs.
		blom.WgrenadePrefab = Engine.Prefab (new GameObject ("WGrenade"));
		blom.WgrenadePrefab.AddComponent<Rigidbody> ();
		blom.WgrenadePrefab.AddComponent<Collider> ();
		blom.WgrenadePrefab.AddComponent<Baozha> ().ExplosionPrefab = Engine.Prefab (new GameObject ("Explosion"));

		LoadZombie enemies = Make (null, "Enemies").AddComponent<LoadZombie> ();
		// Hit points rise by 20 and damage by 2 per zombie kind; the boss has 400 and 30.
		enemies.zombieone = Zombie ("Zombie1", 100, 10);
		enemies.zombietwo = Zombie ("Zombie2", 120, 12);
		enemies.zombiethree = Zombie ("Zombie3", 140, 14);
		enemies.zombiefour = Zombie ("Zombie4", 160, 16);
		enemies.zombieboss = Zombie ("Boss", 400, 30);
		// Three spawn points at growing distances ahead of the player; the tests expect one zombie
		// per point in a wave.
		enemies.positions = Make (null, "Positions").transform;
		Make (enemies.positions.gameObject, "Point1").transform.localPosition = new Vector3 (0, 0, 5);
		Make (enemies.positions.gameObject, "Point2").transform.localPosition = new Vector3 (2, 0, 9);
		Make (enemies.positions.gameObject, "Point3").transform.localPosition = new Vector3 (-2, 0, 13);

		// The small effect scripts of the scene.
		sPassiveRotation rotation = Make (null, "Windmill").AddComponent<sPassiveRotation> ();
		rotation.axis = sPassiveRotation.RotationAxis.yAxis;
		rotation.rotationSpeed = 1;
		sSkyfinityDemonstration sky = Make (null, "Sky").AddComponent<sSkyfinityDemonstration> ();
		// The tests step through these three in order with NextSky and PreviousSky.
		sky.skyboxes = new [] { new Material { name = "Sky1" }, new Material { name = "Sky2" }, new Material { name = "Sky3" } };
		Make (sky.gameObject, "Test", typeof (test)).transform.localPosition = new Vector3 (1, 2, 3);
		// testPoint gets the camera object.
		Make (null, "TestPoint").AddComponent<TestPoint> ().testPoint = hero;
	}

	/// <summary>A zombie prefab: body and head colliders, sounds, animator and agent.</summary>
	static GameObject Zombie (string name, float hp, float damage)
	{
		GameObject zombie = Engine.Prefab (new GameObject (name));
		zombie.tag = "zombie";
		ZombieBase zombieBase = zombie.AddComponent<ZombieBase> ();
		zombieBase.hp = hp;
		zombieBase.damage = damage;
		zombieBase.deadClip = Clip ("dead");
		ZombieSound sound = zombie.AddComponent<ZombieSound> ();
		sound.sounds = new AudioClip [11];
		// Fills all 11 slots with growl1 to growl11, the name one above the index.
		for (int i = 0; i < sound.sounds.Length; i++) {
			sound.sounds [i] = Clip ("growl" + (i + 1));
		}
		zombie.AddComponent<Animator> ();
		zombie.AddComponent<AudioSource> ();
		zombie.AddComponent<NavMeshAgent> ();
		zombie.AddComponent<NavMeshObstacle> ().enabled = false;
		// Body keeps the default radius and sits 1 unit up; Head is smaller, at 1.75 up.
		Add<SphereCollider> (zombie, "Body").transform.localPosition = new Vector3 (0, 1, 0);
		SphereCollider head = Add<SphereCollider> (zombie, "Head");
		head.radius = 0.25f;
		head.transform.localPosition = new Vector3 (0, 1.75f, 0);
		// The tag goes on the Head object through the component's tag setter, while the zombie
		// root keeps "zombie".
		head.tag = "head";
		return zombie;
	}
}
