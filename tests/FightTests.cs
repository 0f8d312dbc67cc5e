/*
 * Plays the fight scene through Game, which takes text commands such as wait, press, release,
 * click, send, aim, key, collide and show and returns what the game printed, and checks that text.
 * Play enters the fight from the main menu, Zombies lists the current zombies by name, and Kill
 * kills one, optionally through a named part. Counts that depend on frame timing are checked
 * within ranges rather than exactly. Each test disposes its Game, and one test reopens the same
 * Folder to see that progress was kept.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The fight jobs, each through the example as its own process on a fresh profile.</summary>
public class FightTests
{
	/// <summary>
	/// Reads the first Text "a/b" in the shown text as magazine and reserve, so Text "30/90" gives
	/// {30, 90}; with no such text the groups are empty and int.Parse throws FormatException.
	/// </summary>
	static int [] Ammo (string shown)
	{
		Match m = Regex.Match (shown, "Text \"(\\d+)/(\\d+)\"");
		return new [] { int.Parse (m.Groups [1].Value), int.Parse (m.Groups [2].Value) };
	}

	[Fact]
	public void FightCountsDownThenFiresReloadsAndBuysAmmo ()
	{
		using (Game game = new Game ()) {
			game.Play ();
			// Right after Play the countdown shows 3 and plays clip three, and the default weapon
			// is full at 30/90.
			string start = game.Do ("show Canvas");
			Assert.Contains ("Canvas playing three", start);
			Assert.Contains ("Number sprite 3", start);
			Assert.Contains ("Text \"30/90\"", start);
			Assert.Contains ("Number sprite 2", game.Do ("wait 1", "show Canvas/FightPanel"));
			// 4.5 s after Play the countdown is gone and the clock has started, so it reads one
			// second short of 03:00.
			string clock = game.Do ("wait 3.5", "show Canvas/FightPanel");
			Assert.Contains ("Text \"02:59\"", clock);
			Assert.DoesNotContain ("Number", clock);
			int [] fired = Ammo (game.Do ("press Canvas/FightPanel/FireBtn", "wait 0.5", "release Canvas/FightPanel/FireBtn", "show Canvas/FightPanel/WeaponBtn"));
			// Half a second of fire spends 3 to 6 rounds; the range absorbs frame timing.
			Assert.InRange (fired [0], 24, 27);
			// Reloading tops the magazine up from the reserve, so 25 rounds left gives 90 - 5 = 85
			// in reserve.
			int reserve = 90 - (30 - fired [0]);
			Assert.Equal (new [] { 30, reserve }, Ammo (game.Do ("click Canvas/FightPanel/ReloadBtn", "wait 1.6", "show Canvas/FightPanel/WeaponBtn")));
			// Three rounds go in 0.3 s, and holding fire through the reload spends nothing, so the
			// magazine ends full and the reserve ends 3 lower.
			Assert.Equal (new [] { 30, reserve - 3 }, Ammo (game.Do ("press Canvas/FightPanel/FireBtn", "wait 0.3", "click Canvas/FightPanel/ReloadBtn", "wait 1", "release Canvas/FightPanel/FireBtn", "wait 2", "show Canvas/FightPanel/WeaponBtn")));
			Assert.Contains ("Text \"30/90\"", game.Do ("click Canvas/FightPanel/WeaponBtn", "show Canvas/FightPanel/WeaponBtn"));
			// Held fire empties the magazine and stops at 0 without reloading while the button is
			// down; releasing it reloads to 30/60.
			Assert.Contains ("Text \"0/90\"", game.Do ("press Canvas/FightPanel/FireBtn", "wait 4", "show Canvas/FightPanel/WeaponBtn"));
			Assert.Contains ("Text \"30/60\"", game.Do ("release Canvas/FightPanel/FireBtn", "wait 1.6", "show Canvas/FightPanel/WeaponBtn"));
			// Quitting through the pause panel returns to the main menu, whose banner then shows
			// 1688.
			Assert.Contains ("Text \"1688\"", game.Do ("click Canvas/FightPanel/PauseBtn", "click Canvas/PausePanel/Background/QuitBtn", "show Canvas/Banner"));
		}
	}

	[Fact]
	public void ItemsHealRunTheirCooldownsAndCrazyDoublesTheFireRate ()
	{
		using (Game game = new Game ()) {
			game.Play ();
			game.Do ("wait 8");
			string zombie = game.Zombies () [0];
			// Two attacks leave both sliders below full.
			string hurt = game.Do ("send Enemies/" + zombie + " CallAttack", "send Enemies/" + zombie + " CallAttack", "show Canvas/FightPanel/HPAC");
			Assert.DoesNotContain ("HPSlider value 1\n", hurt);
			Assert.DoesNotContain ("ACSlider value 1\n", hurt);
			string healed = game.Do ("click Canvas/FightPanel/MedicalBtn", "show Canvas/FightPanel");
			Assert.Contains ("HPSlider value 1\n", healed);
			// A heal refills HP and drops the Medical count shown on the button to 5.
			Assert.Contains ("MedicalBtn\n    Text \"5\"", healed);
			// 5.5 s into the cooldown the Circle fill reads 0.6; 10 s later the cooldown is over
			// and no fill is shown.
			Assert.Contains ("Circle fill 0.6", game.Do ("wait 5.5", "show Canvas/FightPanel/MedicalBtn"));
			Assert.DoesNotContain ("fill", game.Do ("wait 10", "show Canvas/FightPanel/MedicalBtn"));
			Assert.Contains ("Text \"2\"", game.Do ("click Canvas/FightPanel/CrazyBtn", "show Canvas/FightPanel/CrazyBtn"));
			// Aiming at the ground keeps the shots off zombies; with Crazy on, one second of fire
			// spends about twice what it spends after the effect has worn off, within two rounds.
			int crazy = 30 - Ammo (game.Do ("aim Ground", "press Canvas/FightPanel/FireBtn", "wait 1", "release Canvas/FightPanel/FireBtn", "show Canvas/FightPanel/WeaponBtn")) [0];
			game.Do ("click Canvas/FightPanel/ReloadBtn", "wait 5");
			int normal = 30 - Ammo (game.Do ("press Canvas/FightPanel/FireBtn", "wait 1", "release Canvas/FightPanel/FireBtn", "show Canvas/FightPanel/WeaponBtn")) [0];
			Assert.InRange (crazy, 2 * normal - 2, 2 * normal + 2);
			// A reload that ends in the cooldown leaves the potion off; one that ends after it, on once.
			Assert.Contains ("Text \"2\"", game.Do ("click Canvas/FightPanel/CrazyBtn", "show Canvas/FightPanel/CrazyBtn"));
			Assert.Contains ("Text \"1\"", game.Do ("wait 2", "click Canvas/FightPanel/ReloadBtn", "wait 2", "click Canvas/FightPanel/CrazyBtn", "show Canvas/FightPanel/CrazyBtn"));
			Assert.Contains ("Text \"0\"", game.Do ("wait 10.5", "click Canvas/FightPanel/CrazyBtn", "show Canvas/FightPanel/CrazyBtn"));
			// With none left, clicks after a reload leave the count at 0.
			Assert.Contains ("Text \"0\"", game.Do ("wait 10.5", "press Canvas/FightPanel/FireBtn", "wait 0.3", "release Canvas/FightPanel/FireBtn", "click Canvas/FightPanel/ReloadBtn", "wait 2", "click Canvas/FightPanel/CrazyBtn", "show Canvas/FightPanel/CrazyBtn"));
			// The backpack shows the Medical count that the fight left.
			Assert.Contains ("Medical\n          Text \"5\"", game.Do ("click Canvas/FightPanel/PauseBtn", "click Canvas/PausePanel/Background/QuitBtn", "show Canvas"));
			// With no potion left its button is gone, and reloading still works.
			game.Play ();
			Assert.Contains ("Text \"30/", game.Do ("wait 3.5", "press Canvas/FightPanel/FireBtn", "wait 0.5", "release Canvas/FightPanel/FireBtn", "click Canvas/FightPanel/ReloadBtn", "wait 2", "show Canvas/FightPanel/WeaponBtn"));
		}
	}

	[Fact]
	public void PauseStopsTheClockResumeGoesOnAndQuitLeaves ()
	{
		using (Game game = new Game ()) {
			game.Play ();
			// The clock text is recorded 5 s in, then compared after 3 more paused seconds.
			string paused = game.Do ("wait 5", "click Canvas/FightPanel/PauseBtn", "show Canvas/FightPanel/TimeImage").TrimStart ('1', '\n');
			Assert.Equal (paused, game.Do ("wait 3", "show Canvas/FightPanel/TimeImage"));
			Assert.Contains ("ResumeBtn", game.Do ("show Canvas/PausePanel"));
			// Resume restarts the clock, and Escape opens the pause panel again.
			Assert.NotEqual (paused, game.Do ("click Canvas/PausePanel/Background/ResumeBtn", "wait 2", "show Canvas/FightPanel/TimeImage"));
			Assert.Contains ("QuitBtn", game.Do ("key Escape", "show Canvas/PausePanel"));
			// Quit leaves for the main menu, recognised by its Chapters object.
			Assert.Contains ("Chapters", game.Do ("click Canvas/PausePanel/Background/QuitBtn", "show Canvas"));
		}
	}

	/// <summary>Lets the first zombie attack until the defeat panel opens.</summary>
	static string Die (Game game, string zombie)
	{
		// Up to 60 attacks, each followed by a look for the cloned fail panel; Game answers "no
		// object" while it is absent. An empty result after 60 tries fails the callers' Contains
		// checks.
		for (int i = 0; i < 60; i++) {
			string shown = game.Do ("send Enemies/" + zombie + " CallAttack", "show Canvas/FailPanel(Clone)");
			if (!shown.StartsWith ("no object")) {
				return shown;
			}
		}
		return "";
	}

	[Fact]
	public void DefeatRevivesWithItemsThenDiamondsThenEndsAndTimeRunsOut ()
	{
		using (Game game = new Game ()) {
			game.Play ();
			game.Do ("wait 8");
			string zombie = game.Zombies () [0];
			// The first three defeats offer a Revivial item, and OK restores HP to full and closes
			// the panel.
			for (int revival = 0; revival < 3; revival++) {
				Assert.Contains ("Revivial", Die (game, zombie));
				string revived = game.Do ("click Canvas/FailPanel(Clone)/Background/Dead/OkBtn", "show Canvas");
				Assert.Contains ("HPSlider value 1\n", revived);
				Assert.DoesNotContain ("FailPanel", revived);
			}
			// With no item left the offer costs 20 diamonds; after paying, the next defeat is
			// final.
			Assert.Contains ("Diamond \"20\"", Die (game, zombie));
			game.Do ("click Canvas/FailPanel(Clone)/Background/Dead/OkBtn");
			Assert.Contains ("Text \"Game Over !\"", Die (game, zombie));
			string menu = game.Do ("click Canvas/FailPanel(Clone)/Background/Timeout/OkBtn", "show Canvas");
			// Back in the menu the diamond balance reads 18, and no Revival item is listed.
			Assert.Contains ("Diamond\n      Text \"18\"", menu);
			Assert.DoesNotContain ("Revival", menu);
			game.Play ();
			// 190 s outlasts the 03:00 clock and the countdown, so the timeout panel is open.
			string timeout = game.Do ("wait 190", "show Canvas/FailPanel(Clone)");
			Assert.Contains ("Timeout\n      Text \"Time out !\"", timeout);
			// Pausing and resuming over the timeout leaves the clock at 00:00.
			Assert.Contains ("Text \"00:00\"", game.Do ("key Escape", "click Canvas/PausePanel/Background/ResumeBtn", "wait 2", "show Canvas/FightPanel/TimeImage"));
			Assert.Contains ("Chapters", game.Do ("click Canvas/FailPanel(Clone)/Background/Timeout/OkBtn", "show Canvas"));
		}
	}

	[Fact]
	public void WinningShowsTheVictoryPanelAndOpensTheNextDay ()
	{
		string folder;
		using (Game game = new Game ()) {
			// Folder is kept so that a second Game can reopen the same profile after this one is
			// disposed.
			folder = game.Folder;
			game.Play ();
			game.Do ("wait 3.5");
			// Kills until none remain, which takes in the boss that follows the wave.
			while (game.Zombies ().Length > 0) {
				game.Kill (game.Zombies () [0]);
			}
			string victory = game.Do ("show");
			// The fight ends within three minutes, the three wave zombies and the boss all count
			// as headshots, and the Sorround object is gone.
			Assert.Matches ("Time \"0[0-2]:[0-5][0-9]\"\n      Kill \"4\"\n      Headshot \"4\"", victory);
			Assert.DoesNotContain ("Sorround", victory);
			// Day 2 is now open, and its Back button leads to Day 1 marked Done.
			string panel = game.Do ("click Canvas/VectoryPanel(Clone)/Background/OkBtn", "click Canvas/Chapters/1", "show Canvas/ChapterPanel(Clone)");
			Assert.Contains ("Day 2", panel);
			Assert.Contains ("BackBtn", panel);
			string first = game.Do ("click Canvas/ChapterPanel(Clone)/Background/BackBtn", "show Canvas/ChapterPanel(Clone)");
			Assert.Contains ("Day 1", first);
			Assert.Contains ("Done", first);
		}
		using (Game next = new Game (folder)) {
			// A new Game on the same folder still opens at Day 2.
			Assert.Contains ("Day 2", next.Do ("click Canvas/Chapters/1", "show Canvas/ChapterPanel(Clone)"));
		}
	}

	[Fact]
	public void WavesSpawnOneZombiePerPointThenTheBoss ()
	{
		using (Game game = new Game ()) {
			game.Play ();
			Assert.Empty (game.Zombies ());
			// 3.3 s after Play the first wave stands, one zombie per spawn point, drawn from the
			// four ordinary kinds.
			game.Do ("wait 3.3");
			string [] wave = game.Zombies ();
			Assert.Equal (3, wave.Length);
			Assert.All (wave, name => Assert.Matches ("^Zombie[1-4]\\(Clone\\)$", name));
			foreach (string zombie in wave) {
				game.Kill (zombie, "Body");
			}
			game.Do ("wait 0.1");
			// Body kills clear the wave, and the boss follows within 0.1 s.
			Assert.Equal (new [] { "Boss(Clone)" }, game.Zombies ());
		}
	}

	[Fact]
	public void ZombiesWalkToThePlayerAttackAndDieByBodyOrHead ()
	{
		using (Game game = new Game ()) {
			game.Play ();
			game.Do ("wait 3.5");
			string zombie = game.Zombies () [0];
			Assert.Contains (zombie + " trigger walk", game.Do ("show Enemies"));
			// The zombie first walks, then switches to aim 5 s later.
			Assert.Contains (zombie + " trigger aim", game.Do ("wait 5", "show Enemies"));
			Assert.DoesNotContain ("HPSlider value 1\n", game.Do ("send Enemies/" + zombie + " CallAttack", "wait 1.1", "show Canvas/FightPanel/HPAC"));
			game.Kill (zombie, "Body");
			// A body kill leaves the headshot image transparent.
			Assert.Contains ("BaotouImage alpha 0\n", game.Do ("show Canvas/FightPanel"));
			string [] left = game.Zombies ();
			game.Do ("aim Enemies/" + left [0] + "/Head", "press Canvas/FightPanel/FireBtn", "wait 1.5", "release Canvas/FightPanel/FireBtn");
			string head = game.Do ("send Enemies/" + left [0] + " CallHeadFlinch", "show");
			// A head hit plays the headshot clip on the canvas and shows the image.
			Assert.Contains ("Canvas playing headshot", head);
			Assert.DoesNotContain ("BaotouImage alpha 0\n", head);
		}
	}

	[Fact]
	public void EquippedWeaponIsLoadedWithItsMagazine ()
	{
		using (Game game = new Game ()) {
			// Buys and equips v_bgalil through the weapon menu before going to the fight.
			game.Do ("click Canvas/Background/WeaponBtn", "click Canvas/Backgound/WeaponList/v_bgalil", "click Canvas/Backgound/WeaponEntity/BuyBtn", "click Canvas/Backgound/WeaponEntity/UpPanel/EquipBtn", "click Canvas/Banner/BackBtn");
			game.Play ();
			string fight = game.Do ("show");
			Assert.Contains ("v_bgalil(Clone)", fight);
			// The fight loads the equipped weapon with its own magazine and reserve, 35/105, and
			// puts its sprite on the weapon button.
			Assert.Contains ("Text \"35/105\"\n      Image sprite v_bgalil", fight);
		}
	}

	[Fact]
	public void GrenadeBlastsZombiesWithinThreeUnitsAndGivesTheWeaponBack ()
	{
		using (Game game = new Game ()) {
			game.Play ();
			game.Do ("wait 6");
			// Clicking BlomBtn mid-fire swaps the gun for the grenade model and drops the grenade
			// count to 5.
			string thrown = game.Do ("press Canvas/FightPanel/FireBtn", "wait 0.3", "click Canvas/FightPanel/BlomBtn", "release Canvas/FightPanel/FireBtn", "show Canvas/FightPanel/WeaponBtn", "show Player", "show Canvas/FightPanel/BlomBtn");
			Assert.Contains ("Grenade(Clone)", thrown);
			Assert.DoesNotContain ("v_bmp5(Clone)", thrown);
			Assert.Contains ("Text \"5\"", thrown);
			int [] held = Ammo (thrown);
			// Fire spends no rounds while the grenade is held.
			Assert.Equal (held, Ammo (game.Do ("press Canvas/FightPanel/FireBtn", "wait 0.5", "release Canvas/FightPanel/FireBtn", "show Canvas/FightPanel/WeaponBtn")));
			// The throw and the contact with the ground are driven by hand here.
			game.Do ("send Player/Hero/machineGun/Grenade(Clone) CallThrow", "collide WGrenade(Clone) Ground");
			// The blast comes between 0.4 and 0.7 s after contact: one zombie flinches and the
			// other two keep walking, as only one stands within three units.
			Assert.DoesNotContain ("flinch", game.Do ("wait 0.4", "show Enemies"));
			string blast = game.Do ("wait 0.3", "show");
			Assert.Single (Regex.Matches (blast, "trigger flinch"));
			Assert.Equal (2, Regex.Matches (blast, "trigger walk").Count);
			Assert.Contains ("Explosion(Clone)", blast);
			Assert.DoesNotContain ("WGrenade", blast);
			// Destroying the grenade gives the gun back with the ammo it had, and the gun then
			// fires again.
			Assert.Equal (held, Ammo (game.Do ("send Player/Hero/machineGun/Grenade(Clone) CallDestory", "wait 1", "show Canvas/FightPanel/WeaponBtn")));
			string back = game.Do ("press Canvas/FightPanel/FireBtn", "wait 0.5", "release Canvas/FightPanel/FireBtn", "show");
			Assert.Contains ("v_bmp5(Clone)", back);
			Assert.True (Ammo (back) [0] < held [0]);
		}
	}

	[Fact]
	public void EffectsRunAndTheIapObjectStaysAcrossScenes ()
	{
		using (Game game = new Game ()) {
			// The IAP root shows at top level in the shop, back in the menu and in the fight.
			Assert.Matches ("(?m)^IAP$", game.Do ("click Canvas/Background/ShopBtn", "show"));
			Assert.Matches ("(?m)^IAP$", game.Do ("click Canvas/Banner/BackBtn", "show"));
			game.Play ();
			string first = game.Do ("wait 3.5", "show");
			Assert.Matches ("(?m)^IAP$", first);
			// Test stays under Sky as its first printed child.
			Assert.Contains ("Sky\n  Test\n", first);
			string later = game.Do ("wait 6", "show");
			Assert.Contains ("playing growl", later);
			string flash = "MuzzleFlash rotation .*\n";
			// The muzzle flash and windmill rotations change between the two snapshots.
			Assert.NotEqual (Regex.Match (first, flash).Value, Regex.Match (later, flash).Value);
			Assert.NotEqual (Regex.Match (first, "Windmill.*").Value, Regex.Match (later, "Windmill.*").Value);
			// NextSky and PreviousSky step through the three skyboxes and wrap at both ends,
			// logging a line when they wrap.
			Assert.StartsWith ("skybox Sky2\n", game.Do ("send Sky NextSky", "show"));
			Assert.StartsWith ("70:30 - reaching first sky, cycling to last sky in the array\nskybox Sky3\n", game.Do ("send Sky PreviousSky", "send Sky PreviousSky", "show"));
			Assert.StartsWith ("70:30 - sky not existing, switching to first sky\nskybox Sky1\n", game.Do ("send Sky NextSky", "show"));
			// A further second must pass with no exception printed.
			Assert.DoesNotContain ("Exception", game.Do ("wait 1"));
		}
	}
}
