/*
 * Tests the game rules by calling managers and components directly in the test process and
 * stepping the engine frame by frame. Run turns seconds into 0.02-second frames, and NewScene
 * loads an empty scene so nothing from the previous test remains. The module initializer points
 * PERSISTENT_DATA_PATH at a unique temporary folder before any test touches the shared profile
 * singleton; tests that spend or change it either restore what they changed or compare against
 * values read first. Recorder receives the messages scripts send by name and logs each one with
 * its argument.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Records the messages that the scripts send it.</summary>
public class Recorder : MonoBehaviour
{
	/// <summary>
	/// Each entry is a message name and its argument, in arrival order; tests compare the whole
	/// list.
	/// </summary>
	public readonly List<string> calls = new List<string> ();

	/// <summary>
	/// These handlers are private, so they can be reached only by name through Unity messaging.
	/// </summary>
	void InitBullet (int magazine) { calls.Add ("InitBullet " + magazine); }
	void EnableFireBtn () { calls.Add ("EnableFireBtn"); }
	void ReduseBullet () { calls.Add ("ReduseBullet"); }
	void ReloadEnd () { calls.Add ("ReloadEnd"); }
	void BodyHurt (int damage) { calls.Add ("BodyHurt " + damage); }
	void HeadHurt (int damage) { calls.Add ("HeadHurt " + damage); }
	void RefreshEntity (string weapon) { calls.Add ("RefreshEntity " + weapon); }
	void hurt (int damage) { calls.Add ("hurt " + damage); }
	void DeZombieCount () { calls.Add ("DeZombieCount"); }
	/// <summary>
	/// Public so a test can hand it to cf_Timer.In as a callback.
	/// </summary>
	public void Tick () { calls.Add ("Tick"); }
}

/// <summary>The rules that the jobs rest on, through the classes directly, one at a time, in this
/// process, on a profile folder of its own.</summary>
public class RuleTests
{
	/// <summary>
	/// Runs when the module loads, before any test, so the profile and every file it writes land in
	/// a folder of its own; the Guid keeps repeated runs apart.
	/// </summary>
	[ModuleInitializer]
	internal static void UseAFolderOfItsOwn ()
	{
		Environment.SetEnvironmentVariable ("PERSISTENT_DATA_PATH", Path.Combine (Path.GetTempPath (), "zombie-rules-" + Guid.NewGuid ().ToString ("N")));
	}

	/// <summary>
	/// Shared by every test, so a change made by one test is visible to the next.
	/// </summary>
	static readonly UserInfoDataManager profile = UserInfoDataManager.sharedInstance;

	/// <summary>An empty scene: every object of the last test is gone.</summary>
	static void NewScene ()
	{
		// The builder adds nothing, so after the load only objects made later exist.
		Engine.RegisterScene ("Empty", () => { });
		SceneManager.LoadScene ("Empty");
		// One frame makes the load take effect; timeScale is reset because a test may leave it at
		// 0.
		Engine.Frame (0.02f);
		Time.timeScale = 1;
	}

	static void Run (float seconds)
	{
		// At 0.02 s a frame, 1 s is 50 frames; rounding makes 0.9 s exactly 45 even if the
		// division lands just below.
		for (int i = 0; i < Math.Round (seconds / 0.02f); i++) {
			Engine.Frame (0.02f);
		}
	}

	[Fact]
	public void SpendingIsRefusedWhenShortAndLeavesTheBalance ()
	{
		int gold = profile.Load ().Gold;
		// One more than the balance is refused with no change; exactly the balance succeeds and
		// leaves 0.
		Assert.False (profile.DecreaseGold (gold + 1));
		Assert.Equal (gold, profile.Load ().Gold);
		Assert.True (profile.DecreaseGold (gold));
		Assert.Equal (0, profile.Load ().Gold);
		// Gives the gold back so later tests see the same balance.
		profile.IncreaseGold (gold);
	}

	[Fact]
	public void ItemKeysAndAbilityNamesAreExact ()
	{
		UserInfoDataEntity e = profile.Load ();
		int revival = e.RevivalNumber, medical = e.MedicalNumber, diamond = e.Diamond;
		// The key that raises RevivalNumber is Revial; Revival changes nothing, so the expected
		// rise is 2, not 7.
		profile.IncreaseItem ("Revial", 2);
		profile.IncreaseItem ("Revival", 5);
		profile.IncreaseItem ("Medical", 1);
		// DecreaseItem leaves Medical at its raised value but does lower Diamond, giving medical +
		// 1 and diamond - 1 in the check.
		profile.DecreaseItem ("Medical", 1);
		profile.DecreaseItem ("Diamond", 1);
		Assert.Equal (new [] { revival + 2, medical + 1, diamond - 1 }, new [] { e.RevivalNumber, e.MedicalNumber, e.Diamond });
		// Ability names are case-sensitive: enabling weili does not make it owned.
		profile.EnableAbility ("Weili");
		profile.EnableAbility ("weili");
		Assert.True (profile.OwnAbility ("Weili"));
		Assert.False (profile.OwnAbility ("weili"));
		Assert.False (profile.OwnAbility ("Reload"));
	}

	[Fact]
	public void BonusCyclesZeroToSixAndStampsTodayAsYearMonthAndDay ()
	{
		UserInfoDataEntity e = profile.Load ();
		List<int> seen = new List<int> ();
		// Eight claims are one more than the seven values, so the counter must wrap at least once.
		for (int i = 0; i < 8; i++) {
			profile.GetBonous ();
			seen.Add (e.bonousNum);
		}
		Assert.Equal (new [] { 0, 1, 2, 3, 4, 5, 6 }, seen.Distinct ().OrderBy (n => n));
		// Whatever follows 6 must be 0.
		Assert.Equal (0, seen [seen.IndexOf (6) + 1]);
		Assert.Equal (DateTime.Now.ToString ("yyyyMMdd"), e.bonousTime);
		Scenes.Register ();
		// With today's bonus already claimed, the main menu's bonus panel stays hidden; two frames
		// let the scene's objects start first.
		SceneManager.LoadScene ("MainSence");
		Engine.Frame (0.02f);
		Engine.Frame (0.02f);
		Assert.False (GameObject.Find ("Canvas").GetComponent<MainMenu> ().bounsPanel.activeSelf);
	}

	[Fact]
	public void WeaponPricedInDiamondsIsPaidInDiamonds ()
	{
		// Enough diamonds to meet the 188-diamond price.
		profile.IncreaseDiamond (200);
		int gold = profile.Load ().Gold, diamond = profile.Load ().Diamond;
		Scenes.Register ();
		SceneManager.LoadScene ("WeaponSence");
		Engine.Frame (0.02f);
		Engine.Frame (0.02f);
		Transform canvas = GameObject.Find ("Canvas").transform;
		Engine.PointerClick (canvas.Find ("Backgound/WeaponList/v_m4a1ep").gameObject);
		Engine.PointerClick (canvas.Find ("Backgound/WeaponEntity/BuyBtn").gameObject);
		// Gold is untouched; exactly 188 diamonds are taken.
		Assert.Equal (new [] { gold, diamond - 188 }, new [] { profile.Load ().Gold, profile.Load ().Diamond });
		Assert.True (WeaponDataManager.shareInstance.Load () [EquipWuqiTypeEnum.v_m4a1ep].IsOwn);
	}

	[Fact]
	public void ProgressOpensTheNextDayThenTheNextChapterAndNothingOutOfRange ()
	{
		UserLevelDataManager progress = UserLevelDataManager.SharedInstance;
		// None is the status of an open but unplayed day or chapter.
		int locked = (int)GameScoreTypeEnum.Locked, open = (int)GameScoreTypeEnum.None, done = (int)GameScoreTypeEnum.Done;
		Assert.Equal (open, progress.GetChapterStatus (1));
		// Chapters and days out of range come back Locked, both chapter 0 and 6 and day 0 and 6.
		Assert.Equal (new [] { locked, locked, locked, locked }, new [] { progress.GetChapterStatus (0), progress.GetChapterStatus (6), progress.GetLevelStatus (1, 6), progress.GetLevelStatus (0, 1) });
		// Passing day 4 of chapter 3 opens day 5 but not chapter 4.
		progress.PassLevel (3, 4);
		Assert.Equal (new [] { done, open, locked }, new [] { progress.GetLevelStatus (3, 4), progress.GetLevelStatus (3, 5), progress.GetChapterStatus (4) });
		// Passing day 5 opens chapter 4 and its day 1 only; passing day 4 again keeps day 5 Done.
		progress.PassLevel (3, 5);
		progress.PassLevel (3, 4);
		Assert.Equal (new [] { done, open, open, locked }, new [] { progress.GetLevelStatus (3, 5), progress.GetChapterStatus (4), progress.GetLevelStatus (4, 1), progress.GetLevelStatus (4, 2) });
		// A new manager reads the stored progress, so the passes were saved.
		UserLevelDataManager reread = new UserLevelDataManager ();
		Assert.Equal (open, reread.GetLevelStatus (4, 1));
		Assert.Equal (6, UserLevelManager.SharedInstance.Load (2, 4).WaveCount);
		Assert.True (profile.Load ().ZombieInit);
	}

	[Fact]
	public void TransformSearchIsDepthFirstSkipsInactiveAndMatchesParts ()
	{
		NewScene ();
		GameObject root = new GameObject ("root");
		GameObject panel = new GameObject ("Panel");
		panel.transform.SetParent (root.transform);
		GameObject deep = new GameObject ("Text");
		deep.transform.SetParent (panel.transform);
		GameObject near = new GameObject ("Text");
		near.transform.SetParent (root.transform);
		GameObject weapon = new GameObject ("v_bmp5(Clone)");
		weapon.transform.SetParent (root.transform);
		// Depth first: the Text under Panel is found before the Text directly under root.
		Assert.Same (deep.transform, cf_Utility.GetTransformByNameInChildren (root.transform, "Text"));
		// With the fourth argument set a part of the name matches, so v_ finds v_bmp5(Clone); with
		// the defaults it finds nothing.
		Assert.Same (weapon.transform, cf_Utility.GetTransformByNameInChildren (root.transform, "v_", false, true));
		Assert.Null (cf_Utility.GetTransformByNameInChildren (root.transform, "v_"));
		panel.SetActive (false);
		// Inactive Panel hides its child, so the Text under root is found; passing true as the
		// third argument searches inactive objects again.
		Assert.Same (near.transform, cf_Utility.GetTransformByNameInChildren (root.transform, "Text"));
		Assert.Same (deep.transform, cf_Utility.GetTransformByNameInChildren (root.transform, "Text", true));
	}

	[Fact]
	public void TimerFiresOnceAfterItsGameTimeButNotWhilePausedNorAfterItsSceneOrObject ()
	{
		NewScene ();
		int fired = 0;
		cf_Timer.In (1f, () => fired++);
		// 0.9 s of game time, then 3 s paused: no fire, since paused frames add no game time.
		Run (0.9f);
		Time.timeScale = 0;
		Run (3f);
		Assert.Equal (0, fired);
		Time.timeScale = 1;
		// 0.2 s more crosses the 1 s mark; it fires once and never again.
		Run (0.2f);
		Assert.Equal (1, fired);
		Run (2f);
		Assert.Equal (1, fired);
		Recorder recorder = new GameObject ("recorder").AddComponent<Recorder> ();
		cf_Timer.In (0.5f, recorder.Tick);
		// Destroying the object before its time means its callback is never called.
		UnityEngine.Object.Destroy (recorder.gameObject);
		Run (1f);
		Assert.Empty (recorder.calls);
		cf_Timer.In (0.5f, () => fired++);
		// A scene load before the 0.5 s is up drops the pending timer, so fired stays at 1.
		NewScene ();
		Run (1f);
		Assert.Equal (1, fired);
	}

	[Fact]
	public void LevelupSpendsPointsRaisesBarsUpToTenAndStopsAtTheLastLevel ()
	{
		WeaponDataManager weapons = WeaponDataManager.shareInstance;
		WeaponLevelEntity level = weapons.Load () [EquipWuqiTypeEnum.v_m134].LevelEntity;
		int [] before = { level.Huoli, level.Danrong, level.Zhunxin, level.Shesu };
		int points = level.Dianshu;
		Assert.True (points > 0);
		// One call more than the points; the last must change nothing once Dianshu is 0.
		for (int i = 0; i <= points; i++) {
			weapons.Levelup (EquipWuqiTypeEnum.v_m134);
		}
		Assert.Equal (0, level.Dianshu);
		// Each call spends a point and raises all four bars by one, capped at 10; a bar at 8 with
		// 3 points ends at 10, not 11.
		Assert.Equal (before.Select (bar => Math.Min (bar + points, 10)), new [] { level.Huoli, level.Danrong, level.Zhunxin, level.Shesu });
		weapons.BuyWeapon (EquipWuqiTypeEnum.v_m134);
		// The stored list is indexed by the enum value; the saved entry keeps the spent points.
		WeaponEntity saved = DataStoreProcessor.SharedInstance.Load<List<WeaponEntity>> ("WeaponData", true) [(int)EquipWuqiTypeEnum.v_m134];
		Assert.True (saved.IsOwn);
		Assert.Equal (0, saved.LevelEntity.Dianshu);
	}

	[Fact]
	public void StoreAnswersUnpaidThenPaidThroughPurchaser ()
	{
		NewScene ();
		Purchaser purchaser = new GameObject ("IAP").AddComponent<Purchaser> ();
		Recorder menu = new GameObject ("Canvas").AddComponent<Recorder> ();
		Engine.Frame (0.02f);
		purchaser.backTrans = menu.transform;
		// Unpaid: v_thompson, the weapon behind wp_2, stays unowned and backTrans gets no message.
		purchaser.BuyConsumable ("wp_2");
		Assert.False (WeaponDataManager.shareInstance.Load () [EquipWuqiTypeEnum.v_thompson].IsOwn);
		Assert.Empty (menu.calls);
		// The finally turns paid purchases off again so later tests stay unpaid.
		UnityPurchasing.SetPaidForTests (true);
		try {
			purchaser.BuyConsumable ("wp_2");
		} finally {
			UnityPurchasing.SetPaidForTests (false);
		}
		Assert.True (WeaponDataManager.shareInstance.Load () [EquipWuqiTypeEnum.v_thompson].IsOwn);
		// On success backTrans gets RefreshEntity with the weapon's name.
		Assert.Equal (new [] { "RefreshEntity v_thompson" }, menu.calls);
	}

	[Fact]
	public void WeaponFiresByItsLevelsHeadOrBodyAndReloadEnds ()
	{
		NewScene ();
		Recorder canvas = new GameObject ("Canvas").AddComponent<Recorder> ();
		GameObject camera = new GameObject ("Camera");
		// The camera is tagged MainCamera and later turned at body or head; where it looks decides
		// which collider is hit.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		Recorder zombie = new GameObject ("Zombie").AddComponent<Recorder> ();
		zombie.transform.position = new Vector3 (0, 0, 5);
		SphereCollider body = new GameObject ("Body").AddComponent<SphereCollider> ();
		body.transform.SetParent (zombie.transform);
		body.transform.localPosition = new Vector3 (0, 1, 0);
		SphereCollider head = new GameObject ("Head").AddComponent<SphereCollider> ();
		head.radius = 0.25f;
		// The head collider is the small one carrying the head tag, above the body.
		head.tag = "head";
		head.transform.SetParent (zombie.transform);
		head.transform.localPosition = new Vector3 (0, 1.75f, 0);
		WeaponBase weapon = new GameObject ("v_weapon").AddComponent<WeaponBase> ();
		Engine.Frame (0.02f);
		WeaponLevelEntity level = WeaponDataManager.shareInstance.Load () [profile.Load ().EquipWuqi].LevelEntity;
		// On its first frame the weapon reports a magazine from DanrongList at the 1-based Danrong
		// level, then enables firing.
		Assert.Equal (new [] { "InitBullet " + DataGameConfig.DanrongList [level.Danrong - 1], "EnableFireBtn" }, canvas.calls);

		camera.transform.LookAt (body.transform.position);
		weapon.gameObject.SendMessage ("OnFireReady", 3);
		Run (1f);
		// Three shots at the body: three BodyHurt calls at the HuoliList damage, and three bullets
		// spent.
		Assert.Equal (Enumerable.Repeat ("BodyHurt " + DataGameConfig.HuoliList [level.Huoli - 1], 3), zombie.calls);
		Assert.Equal (3, canvas.calls.Count (c => c == "ReduseBullet"));

		zombie.calls.Clear ();
		camera.transform.LookAt (head.transform.position);
		weapon.gameObject.SendMessage ("OnFireReady", 30);
		Run (1f);
		weapon.gameObject.SendMessage ("OnFireEnd");
		Run (1f);
		Assert.All (zombie.calls, c => Assert.Equal ("HeadHurt " + DataGameConfig.HuoliList [level.Huoli - 1], c));
		// The burst lasts 1 s until OnFireEnd, so hits follow the ShesuList interval: 0.1 s allows
		// 10 to 12.
		Assert.InRange (zombie.calls.Count, (int)(1 / DataGameConfig.ShesuList [level.Shesu - 1]), 2 + (int)(1 / DataGameConfig.ShesuList [level.Shesu - 1]));

		canvas.calls.Clear ();
		weapon.gameObject.SendMessage ("OnReload");
		// Nothing arrives before reloadTime; 0.1 s after it, ReloadEnd then EnableFireBtn.
		Run (weapon.reloadTime - 0.1f);
		Assert.Empty (canvas.calls);
		Run (0.2f);
		weapon.gameObject.SetActive (false);
		weapon.gameObject.SetActive (true);
		Assert.Equal (new [] { "ReloadEnd", "EnableFireBtn" }, canvas.calls);
	}

	[Fact]
	public void ZombieStrengthGrowsWithChapterAndDayAndItsAttackReachesTheHero ()
	{
		NewScene ();
		GameObject player = new GameObject ("Player");
		new GameObject ("Hero");
		Recorder canvas = new GameObject ("Canvas").AddComponent<Recorder> ();
		Recorder enemies = new GameObject ("Enemies").AddComponent<Recorder> ();
		GameObject go = new GameObject ("Zombie");
		go.transform.SetParent (enemies.transform);
		go.transform.position = new Vector3 (0, 0, 5);
		go.AddComponent<Animator> ();
		go.AddComponent<AudioSource> ();
		go.AddComponent<NavMeshAgent> ();
		go.AddComponent<NavMeshObstacle> ();
		ZombieBase zombie = go.AddComponent<ZombieBase> ();
		zombie.hp = 100;
		zombie.damage = 10;
		// Chapter 2 day 4 applies only on the first frame, where hp and damage are scaled by 2.6
		// (100 to 260, 10 to 26); the finally restores 1, 1.
		profile.SetChapterLevel (2, 4);
		try {
			Engine.Frame (0.02f);
		} finally {
			profile.SetChapterLevel (1, 1);
		}
		Assert.Equal (260, zombie.hp, 3);
		Assert.Equal (26, zombie.damage, 3);
		// Near the player the zombie aims; once the player steps back to -3 it walks and stops
		// between -0.6 and -0.4.
		go.transform.position = new Vector3 (0, 0, 0.5f);
		Run (0.1f);
		Assert.Equal ("aim", go.GetComponent<Animator> ().lastTrigger);
		player.transform.position = new Vector3 (0, 0, -3);
		Run (1f);
		Assert.Equal ("walk", go.GetComponent<Animator> ().lastTrigger);
		Assert.InRange (go.transform.position.z, -0.6f, -0.4f);
		zombie.CallAttack ();
		// The attack sends hurt with the scaled damage, 26, to Canvas.
		Assert.Equal (new [] { "hurt 26" }, canvas.calls);
		zombie.BlomHurt ();
		// BlomHurt takes 144 of 260, leaving 116.
		Assert.Equal (116, zombie.hp, 3);
		zombie.HeadHurt (116);
		zombie.CallHeadFlinch ();
		// A head hit for all 116 remaining hp sends DeZombieCount to Enemies once, and the flinch
		// leaves head as the last trigger.
		Assert.Equal (new [] { "DeZombieCount" }, enemies.calls);
		Assert.Equal ("head", go.GetComponent<Animator> ().lastTrigger);
	}
}
