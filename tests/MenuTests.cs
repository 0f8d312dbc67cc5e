/*
 * Drives the menu screens end to end: each test opens a Game, sends click, key, wait, spawn and
 * show commands through Do, and asserts on the text that show prints, an indented tree of object
 * names with their texts, sprites and scales. A Game made without a folder starts on a fresh
 * profile. Passing the Folder of an earlier Game to a new one reuses that profile, which is how
 * the tests check what is saved between runs. End replaces Do where the commands are expected to
 * quit the application.
 */
using System.IO;
using Xunit;

/// <summary>The menu jobs, each through the example as its own process on a fresh profile.</summary>
public class MenuTests
{
	[Fact]
	public void ProfileStartsAtDefaultsIsSavedEncryptedAndFoundByTheNextRun ()
	{
		string folder;
		// The first run reads the defaults of a new profile: 1888 gold and 38 diamonds in the
		// banner.
		using (Game game = new Game ()) {
			folder = game.Folder;
			string banner = game.Do ("show Canvas/Banner");
			Assert.Contains ("\"1888\"", banner);
			Assert.Contains ("\"38\"", banner);
			// Buys v_bgalil on the weapon screen; the next run expects Gold to read 0, so this
			// purchase spends all the starting gold and must be saved.
			game.Do ("click Canvas/Background/WeaponBtn", "click Canvas/Backgound/WeaponList/v_bgalil", "click Canvas/Backgound/WeaponEntity/BuyBtn");
		}
		// The saved profile must not begin with a brace, so it is not stored as plain JSON, while
		// EncryptAlgorithmData is read as text that does begin with one.
		Assert.NotEqual ('{', (char)File.ReadAllBytes (Path.Combine (folder, "UserInfoData")) [0]);
		Assert.StartsWith ("{", File.ReadAllText (Path.Combine (folder, "EncryptAlgorithmData")));
		// Same folder, new process: the balance shown comes from the profile the first run wrote.
		using (Game next = new Game (folder)) {
			Assert.Contains ("Gold\n    Text \"0\"", next.Do ("show Canvas/Banner"));
		}
	}

	[Fact]
	public void MainMenuShowsBalancesBackpackAndOpenChapters ()
	{
		using (Game game = new Game ()) {
			string menu = game.Do ("show Canvas");
			// Item counts of a fresh profile in the order the menu lists them; the indentation is
			// part of the match, so a change in nesting fails it.
			Assert.Contains ("Blom\n          Text \"6\"\n        Medical\n          Text \"6\"\n        AC\n          Text \"5\"\n        Revival\n          Text \"3\"\n        Crazy\n          Text \"3\"", menu);
			// BonusPanel follows chapter 1 directly, so only chapter 1 is open on a new profile.
			Assert.Contains ("Chapters\n    1\n  BonusPanel", menu);
			// show reports the hidden backpack as scale zero; the first click opens it and the
			// second closes it, each followed by a half-second wait before the check.
			Assert.Contains ("Backpack scale (0, 0, 0)", menu);
			Assert.Contains ("Backpack\n", game.Do ("click Canvas/Background/BackpackBtn", "wait 0.5", "show Canvas/Background/Backpack"));
			Assert.Contains ("Backpack scale (0, 0, 0)", game.Do ("click Canvas/Background/BackpackBtn", "wait 0.5", "show Canvas/Background/Backpack"));
			Assert.Contains ("WeaponList", game.Do ("click Canvas/Background/WeaponBtn", "show Canvas"));
		}
	}

	[Fact]
	public void ExitDialogClosesOnCancelOrBackKeyAndExitQuits ()
	{
		using (Game game = new Game ()) {
			// Escape opens the exit dialog; Cancel, or a second Escape, must both take ExitBtn out
			// of the panel's output.
			Assert.DoesNotContain ("ExitBtn", game.Do ("key Escape", "click Canvas/ExitPanel/Background/CancelBtn", "show Canvas/ExitPanel"));
			Assert.DoesNotContain ("ExitBtn", game.Do ("key Escape", "key Escape", "show Canvas/ExitPanel"));
			// End is needed because ExitBtn stops the program; its output must record
			// Application.Quit.
			Assert.Contains ("Application.Quit", game.End ("key Escape", "click Canvas/ExitPanel/Background/ExitBtn", "show Canvas"));
		}
	}

	[Fact]
	public void ChapterPanelShowsTheStoryAndPlayStartsTheDay ()
	{
		using (Game game = new Game ()) {
			// The chapter panel is instantiated at run time, hence the (Clone) in its path.
			string panel = game.Do ("click Canvas/Chapters/1", "show Canvas/ChapterPanel(Clone)");
			Assert.Contains ("ChapterName \"Zombie Awake:Day 1\"\n    Title \"The Awakening\"\n    Sumany \"July 7th", panel);
			Assert.Contains ("LevelImage sprite level3", panel);
			// On a new profile the chapter 1 panel has no navigation buttons and no Done mark.
			Assert.DoesNotContain ("NextBtn", panel);
			Assert.DoesNotContain ("BackBtn", panel);
			Assert.DoesNotContain ("Done", panel);
			// show prints no object for a path that is gone, so Close destroyed the panel.
			Assert.Contains ("no object", game.Do ("click Canvas/ChapterPanel(Clone)/Background/CloseBtn", "show Canvas/ChapterPanel(Clone)"));
			// Play's output must begin with 2, the canvas must then hold FightPanel, and a
			// chapter_5 file must appear in the profile folder.
			Assert.StartsWith ("2\n", game.Do ("click Canvas/Chapters/1", "click Canvas/ChapterPanel(Clone)/Background/PlayBtn"));
			Assert.Contains ("FightPanel", game.Do ("show Canvas"));
			Assert.True (File.Exists (Path.Combine (game.Folder, "chapter_5")));
		}
	}

	[Fact]
	public void ShopShowsBalancesAndOneTabAtATime ()
	{
		using (Game game = new Game ()) {
			// Tapping the diamond counter opens the shop, which shows both balances and starts on
			// the Bank tab.
			string shop = game.Do ("click Canvas/Banner/Diamond", "show Canvas");
			Assert.Contains ("Gold\n      Text \"1888\"\n    Diamond\n      Text \"38\"", shop);
			Assert.Contains ("Right\n      Bank\n", shop);
			// Equal rather than Contains proves Right holds exactly one tab after each switch.
			Assert.Equal ("Right\n  Item\n", game.Do ("click Canvas/Background/Left/Panel/ItemBtn", "show Canvas/Background/Right"));
			Assert.Equal ("Right\n  Boost\n", game.Do ("click Canvas/Background/Left/Panel/BoostBtn", "show Canvas/Background/Right"));
			Assert.Contains ("Chapters", game.Do ("click Canvas/Banner/BackBtn", "show Canvas"));
			// Escape in the shop leads back to the chapters, as BackBtn does.
			Assert.Contains ("Chapters", game.Do ("click Canvas/Background/ShopBtn", "key Escape", "show Canvas"));
		}
	}

	[Fact]
	public void BuyPromptNamesWhatIsShortAndBuyOpensTheBank ()
	{
		using (Game game = new Game ()) {
			// spawn builds a BuyConfirmMenu under Canvas with decreaseStr set to currency and
			// amount; the prompt names that currency and shows the amount as the price.
			string prompt = game.Do ("click Canvas/Background/ShopBtn", "click Canvas/Background/Left/Panel/ItemBtn", "spawn BuyConfirmMenu Canvas decreaseStr=Gold,500", "show Canvas/BuyConfirmMenu(Clone)");
			Assert.Contains ("Text \"You don't have enough gold !\"\n    PriceType sprite Gold\n    Price \"500\"", prompt);
			// Buy on the prompt closes it and switches the shop to the Bank tab.
			Assert.Equal ("Right\n  Bank\n", game.Do ("click Canvas/BuyConfirmMenu(Clone)/ChargePage/BuyBtn", "show Canvas/Background/Right"));
			Assert.Contains ("no object", game.Do ("show Canvas/BuyConfirmMenu(Clone)"));
			// Cancel on a diamond prompt destroys it as well.
			Assert.Contains ("no object", game.Do ("spawn BuyConfirmMenu Canvas decreaseStr=Diamond,20", "click Canvas/BuyConfirmMenu(Clone)/ChargePage/CancelBtn", "show Canvas/BuyConfirmMenu(Clone)"));
		}
	}

	[Fact]
	public void WeaponScreenBuysUpgradesAndEquipsAndTheNextRunKeepsIt ()
	{
		string folder;
		using (Game game = new Game ()) {
			folder = game.Folder;
			// On a fresh profile v_bmp5 is owned and equipped: its lock picture is scaled to zero
			// and its equip picture shows.
			string mp5 = game.Do ("click Canvas/Background/WeaponBtn", "show Canvas/Backgound");
			Assert.Contains ("v_bmp5\n      LockPic scale (0, 0, 0)\n      EquipPic\n", mp5);
			Assert.Contains ("Name \"MP5:\"", mp5);
			Assert.Contains ("Price \"1000\"", mp5);
			// One upgrade at 1000 gold: balance 1888 to 888, Shesu fill to 0.4, next price 2000.
			Assert.Contains ("Shesu\n      Level fill 0.4", game.Do ("click Canvas/Backgound/WeaponEntity/UpPanel/UpgradeBtn", "show Canvas/Backgound"));
			Assert.Contains ("Gold\n    Text \"888\"", game.Do ("show Canvas/Banner"));
			Assert.Contains ("Price \"2000\"", game.Do ("show Canvas/Backgound/WeaponEntity/PriceType"));
			// A second upgrade at 2000 with only 888 gold raises the shortage prompt instead.
			Assert.Contains ("Text \"You don't have enough gold !\"", game.Do ("click Canvas/Backgound/WeaponEntity/UpPanel/UpgradeBtn", "show Canvas/WeaponConfirmMenu(Clone)"));
			game.Do ("click Canvas/WeaponConfirmMenu(Clone)/ChargePage/CancelBtn", "click Canvas/Backgound/WeaponList/v_m4a1ep", "click Canvas/Backgound/WeaponEntity/BuyBtn");
			// v_m4a1ep costs 188 diamonds, more than the 38 on hand, so its buy prompts for
			// diamonds.
			Assert.Contains ("Text \"You don't have enough diamond !\"\n    PriceType sprite Diamond\n    Price \"188\"", game.Do ("show Canvas/WeaponConfirmMenu(Clone)"));
			// v_ak47gold goes through the store as product wp_1; the refused purchase leaves it
			// locked.
			Assert.Contains ("Purchase refused: product wp_1", game.Do ("click Canvas/WeaponConfirmMenu(Clone)/ChargePage/CancelBtn", "click Canvas/Backgound/WeaponList/v_ak47gold", "click Canvas/Backgound/WeaponEntity/BuyBtn"));
			Assert.Contains ("v_ak47gold\n    LockPic\n", game.Do ("show Canvas/Backgound/WeaponList"));
		}
		// A new process on the same folder still shows the upgrade.
		using (Game next = new Game (folder)) {
			Assert.Contains ("Shesu\n      Level fill 0.4", next.Do ("click Canvas/Background/WeaponBtn", "show Canvas/Backgound"));
		}
	}

	[Fact]
	public void BuyingAndEquippingMoveTheMarksAndSpendTheRightCurrency ()
	{
		using (Game game = new Game ()) {
			string galil = game.Do ("click Canvas/Background/WeaponBtn", "click Canvas/Backgound/WeaponList/v_bgalil", "click Canvas/Backgound/WeaponEntity/BuyBtn", "click Canvas/Backgound/WeaponEntity/UpPanel/EquipBtn", "show Canvas");
			// The Galil takes all 1888 gold and no diamonds.
			Assert.Contains ("Gold\n      Text \"0\"\n    Diamond\n      Text \"38\"", galil);
			// The equip mark moves from v_bmp5 to v_bgalil, and the equipped weapon no longer
			// offers EquipBtn.
			Assert.Contains ("v_bmp5\n        LockPic scale (0, 0, 0)\n        EquipPic scale (0, 0, 0)\n      v_bgalil\n        LockPic scale (0, 0, 0)\n        EquipPic\n", galil);
			Assert.DoesNotContain ("EquipBtn", galil);
		}
	}

	[Fact]
	public void WeaponPromptBuyLeadsToTheShopBank ()
	{
		using (Game game = new Game ()) {
			// Buying v_m134 on a fresh profile raises the weapon prompt.
			game.Do ("click Canvas/Background/WeaponBtn", "click Canvas/Backgound/WeaponList/v_m134", "click Canvas/Backgound/WeaponEntity/BuyBtn");
			// The prompt's Buy leaves the weapon screen for the shop, opened on Bank.
			Assert.Contains ("Right\n      Bank\n", game.Do ("click Canvas/WeaponConfirmMenu(Clone)/ChargePage/BuyBtn", "show Canvas"));
		}
	}
}
