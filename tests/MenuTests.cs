using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the menu as the example does, from empty PlayerPrefs, and reads what the
/// stand-ins printed.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// xUnit builds a new class instance for each test, so every test starts with an empty buffer.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	MenuHost host;

	public MenuTests()
	{
		// Removes the prefs file, so every key reads 0 until the menu or the test sets it.
		PlayerPrefs.DeleteAll();
		GameManagerScript.isNext = false;
		InAppStore.answerPaid = false;
		Console.SetOut(output);
	}

	MainMenuScripting Load()
	{
		host = new MenuHost();
		return host.menu;
	}

	void Run(params string[] lines)
	{
		foreach (string line in lines)
			host.Run(line);
	}

	static int Pref(string key) => PlayerPrefs.GetInt(key);

	/// <summary>
	/// Reads the raw file, which is compared whole before and after a command; the file exists once
	/// Load has saved its defaults.
	/// </summary>
	static string Prefs() => File.ReadAllText("PlayerPrefs.txt");

	static bool[] Active(params GameObject[] objects) => objects.Select(o => o.activeSelf).ToArray();

	[Fact]
	public void FirstRunOpensBonusAndSavesDefaults()
	{
		MainMenuScripting menu = Load();

		// Empty prefs start the first-launch path, whose saved Sound of 1 leaves the volume at 1
		// and shows the first, sound-on sprite.
		Assert.Equal(new[] { true, true, false }, Active(menu.BonusPanel, menu.FirstTimePanel, menu.MainMenuPanel));
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "CurrentStage", "IsFirstTime", "Sound", "UnlockLevel11" }.Select(Pref));
		Assert.Contains("[ads] banner Banner at TopLeft", output.ToString());
		Assert.Equal(1, AudioListener.volume);
		Assert.Same(menu.soundOnOff[0], menu.SoundButton.GetComponent<Button>().image.sprite);
	}

	[Fact]
	public void LaterRunOpensMainMenuWithSavedSound()
	{
		// The first Load saves IsFirstTime, so the second Load takes the later-launch path, with
		// Sound 0 muting it.
		Load();
		PlayerPrefs.SetInt("Sound", 0);
		MainMenuScripting menu = Load();

		Assert.Equal(new[] { true, false, false }, Active(menu.MainMenuPanel, menu.BonusPanel, menu.FirstTimePanel));
		Assert.Equal(0, AudioListener.volume);
		Assert.Same(menu.soundOnOff[1], menu.SoundButton.GetComponent<Button>().image.sprite);
	}

	[Fact]
	public void ReturnFromGameOpensLevelSelection()
	{
		Load();
		// This is set between the two loads; the second Start must open level selection and hide
		// StartLevelB, which the host had made active.
		GameManagerScript.isNext = true;
		MainMenuScripting menu = Load();

		Assert.Equal(new[] { true, false, false }, Active(menu.LevelSelectionPanel, menu.MainMenuPanel, menu.StartLevelB));
	}

	[Fact]
	public void FrameDrawsShopLevelsAndTotalsFromPrefs()
	{
		MainMenuScripting menu = Load();
		PlayerPrefs.SetInt("Bweapon2", 1);
		PlayerPrefs.SetInt("TotalCash", 700);
		PlayerPrefs.SetInt("TotalGold", 3);
		PlayerPrefs.SetInt("CurrentStage", 3);
		PlayerPrefs.SetInt("UnlockLevel33", 1);
		// Prefs set after Load show up only after a frame, which Run supplies. Bweapon2 makes only
		// slot 2's icon white, weapon 3 is selected and its model shown, and CurrentStage 3 with
		// UnlockLevel33 leaves level 3 as the only interactable level and StagBtn[2] as the only
		// animated stage.
		Run("SelectedWeapon 3");

		Transform slot(int i) => menu.GunSelectionPanel.transform.GetChild(i);
		Assert.Equal(new[] { false, false, true, false, false }, Enumerable.Range(0, 5).Select(i => slot(i).GetChild(0).GetComponent<Image>().color.Equals(Color.white)));
		Assert.Equal(new[] { false, false, false, true, false }, Enumerable.Range(0, 5).Select(i => slot(i).GetComponent<Image>().sprite == menu.selected));
		Assert.Equal(new[] { false, false, false, true, false }, Enumerable.Range(0, 5).Select(i => menu.weaponModel.transform.GetChild(i).gameObject.activeSelf));
		Assert.Equal(new[] { "700", "3" }, new[] { menu.totalCashText.text, menu.TotalGoldText.text });
		Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(1, 4).Select(i => menu.LevelSelectionPanel.transform.GetChild(i).GetComponent<Button>().interactable));
		Assert.Equal(new[] { false, false, true, false, false }, menu.StagBtn.Select(b => b.GetComponent<Animator>().enabled));
	}

	[Fact]
	public void FirstRunBonusPaysAndStarterWeaponLeadsBackToMainMenu()
	{
		MainMenuScripting menu = Load();

		// The bonus pays 500 cash and 1 gold. The starter pick then sets CurrentWeapon 4,
		// BuyWeapon closes the first-time panel with a note, and NoteOK returns to the main menu.
		Run("Buttons ExitBonus");
		Assert.Equal(new[] { 500, 1 }, new[] { Pref("TotalCash"), Pref("TotalGold") });
		Assert.Equal(new[] { false, true }, Active(menu.BonusPanel, menu.GunSelectionPanel));

		Run("firstTimeMp5Select");
		Assert.Equal(new[] { true, true }, Active(menu.BuyButton, menu.PriceFT));
		Assert.Equal(4, Pref("CurrentWeapon"));

		Run("BuyWeapon");
		Assert.Equal(new[] { false, true }, Active(menu.FirstTimePanel, menu.NoteGS));

		Run("Buttons NoteOK");
		Assert.Equal(new[] { false, false, true }, Active(menu.NoteGS, menu.GunSelectionPanel, menu.MainMenuPanel));
	}

	[Fact]
	public void WeaponDetailsShowStatsPriceAndOwnership()
	{
		MainMenuScripting menu = Load();

		Run("SelectedWeapon 2");
		Assert.Equal(new[] { 0.7f, 0.58f, 0.7f, 0.6f }, new[] { menu.RangeBar, menu.DamageBar, menu.AccuracyBar, menu.ClipBar }.Select(b => b.fillAmount));
		Assert.Equal(new[] { "2500", "10" }, new[] { menu.priceCashText.text, menu.priceGoldText.text });
		Assert.Equal(new[] { true, true, false }, Active(menu.BuyButton, menu.Price, menu.SelectButton));

		PlayerPrefs.SetInt("Bweapon2", 1);
		// Ownership shows only after selecting again, which swaps Buy and Price for Select.
		Run("SelectedWeapon 2");
		Assert.Equal(new[] { false, false, true }, Active(menu.BuyButton, menu.Price, menu.SelectButton));
	}

	[Fact]
	public void BuyWeaponTakesBothPricesAndOwnsIt()
	{
		MainMenuScripting menu = Load();
		PlayerPrefs.SetInt("TotalCash", 1200);
		PlayerPrefs.SetInt("TotalGold", 6);

		// 1200 cash and 6 gold, less weapon 1's price, leave 200 and 1, so the weapon costs 1000
		// cash and 5 gold.
		Run("SelectedWeapon 1", "BuyWeapon");

		Assert.Equal(new[] { 200, 1, 1 }, new[] { Pref("TotalCash"), Pref("TotalGold"), Pref("Bweapon1") });
		Assert.Equal(new[] { false, true, false }, Active(menu.BuyButton, menu.SelectButton, menu.InAppPanel));
	}

	/// <summary>
	/// Each case is one unit short of exactly one balance, so both balances must be checked to
	/// refuse it; the prefs file must stay byte-for-byte the same.
	/// </summary>
	[Theory]
	[InlineData(999, 5)]
	[InlineData(1000, 4)]
	public void BuyWeaponShortOfEitherBalanceChangesNothingAndOpensInApp(int cash, int gold)
	{
		MainMenuScripting menu = Load();
		PlayerPrefs.SetInt("TotalCash", cash);
		PlayerPrefs.SetInt("TotalGold", gold);
		// LoadOut runs first, so weaponModel is shown and the InApp panel can be seen hiding it.
		Run("Buttons LoadOut", "SelectedWeapon 1");
		string before = Prefs();

		Run("BuyWeapon");

		Assert.Equal(before, Prefs());
		Assert.Equal(new[] { true, false }, Active(menu.InAppPanel, menu.weaponModel));
	}

	[Fact]
	public void EquipWeaponSavesItAndReturnsToLevels()
	{
		MainMenuScripting menu = Load();

		// Together these save weapon 3 as CurrentWeapon and leave the shop for level selection
		// with the model hidden.
		Run("Buttons LoadOut", "WeaponOrder 3", "SelectCurrentWeapon");

		Assert.Equal(3, Pref("CurrentWeapon"));
		Assert.Equal(new[] { false, true, false }, Active(menu.GunSelectionPanel, menu.LevelSelectionPanel, menu.weaponModel));
	}

	[Fact]
	public void SelectStageSavesItAndLightsOnlyItsHighlight()
	{
		MainMenuScripting menu = Load();
		bool[] highlights() => Enumerable.Range(1, 5).Select(i => menu.StageSelectionPanel.transform.GetChild(i).GetChild(0).gameObject.activeSelf).ToArray();

		// Selecting a stage also saves CurrentLevel 1; stage 4 shows NoteLS2, and stage 2 hides it
		// again.
		Run("SelectStage 4");
		Assert.Equal(new[] { 4, 1 }, new[] { Pref("CurrentStage"), Pref("CurrentLevel") });
		Assert.Equal(new[] { false, false, false, true, false }, highlights());
		Assert.True(menu.NoteLS2.activeSelf);

		Run("SelectStage 2");
		Assert.Equal(new[] { false, true, false, false, false }, highlights());
		Assert.False(menu.NoteLS2.activeSelf);
	}

	[Fact]
	public void SelectLevelSavesMissionAndShowsIt()
	{
		MainMenuScripting menu = Load();

		Run("SelectStage 4", "SelectLevel 4");

		// For stage 4, level 4: cash is 250 × 4 = 1000, gold is 4, there are 12 targets and 240
		// seconds, and LvLBtn[4] is the only animated level button.
		Assert.Equal(new[] { 4, 1000, 4, 12, 240 }, new[] { "CurrentLevel", "CashReward", "GoldReward", "TotalTarget", "TotalTime" }.Select(Pref));
		Assert.Equal(new[] { "1000", "4", ":240 s" }, new[] { menu.rewardCashText.text, menu.rewardGoldText.text, menu.timeLeftText.text });
		Assert.Equal(" They are hiding in the WareHouse! Find and Kill them!", menu.missionBriefingText.text);
		Assert.Equal(new[] { false, false, false, false, true }, menu.LvLBtn.Select(b => b.GetComponent<Animator>().enabled));
	}

	/// <summary>
	/// Cash is 250 per level and gold equals the level, whatever the stage; targets and time are
	/// given per case, so stage 2, level 4 gives 5 targets and 280 seconds.
	/// </summary>
	[Theory]
	[InlineData(1, 1, 1, 190)]
	[InlineData(2, 4, 5, 280)]
	[InlineData(3, 3, 4, 100)]
	[InlineData(5, 2, 2, 200)]
	public void LevelRewardsFollowTheLevelAndTargetsTheStage(int stage, int level, int targets, int time)
	{
		Load();

		Run("SelectStage " + stage, "SelectLevel " + level);

		Assert.Equal(new[] { 250 * level, level, targets, time }, new[] { "CashReward", "GoldReward", "TotalTarget", "TotalTime" }.Select(Pref));
	}

	[Fact]
	public void StartMissionLoadsNextSceneAfterFiveSecondsAndSendsLevelStart()
	{
		MainMenuScripting menu = Load();
		Run("SelectStage 3", "SelectLevel 2");
		// Read after Load because the static clock, the loaded level and the Invoke queue carry
		// over between tests, so only the change is compared.
		int menuLevel = Application.loadedLevel;

		Run("StartMission");
		Assert.True(menu.LoadingScreen.activeSelf);
		Assert.Contains("[analytics] level_start_s3 level_index=2", output.ToString());
		// Carriage returns are removed so that the adjacent-lines check also holds with Windows
		// line endings.
		Assert.Contains("[ads] banner hidden\n[ads] interstitial", output.ToString().Replace("\r", ""));

		// The level is unchanged after 4 seconds and one higher after 6, which brackets the
		// five-second delay.
		Run("wait 4");
		Assert.Equal(menuLevel, Application.loadedLevel);
		Run("wait 2");
		Assert.Equal(menuLevel + 1, Application.loadedLevel);
	}

	[Fact]
	public void StageFiveLevelsTwoAndFourNeedWeaponFourAndSendNoEvent()
	{
		MainMenuScripting menu = Load();
		int menuLevel = Application.loadedLevel;
		// Without Bweapon4, the start stops at NoteLS, still shows the interstitial and never
		// loads.
		Run("SelectStage 5", "SelectLevel 4", "StartMission", "wait 6");

		Assert.Equal(new[] { true, false }, Active(menu.NoteLS, menu.LoadingScreen));
		Assert.Equal(menuLevel, Application.loadedLevel);
		Assert.Contains("[ads] interstitial", output.ToString());

		PlayerPrefs.SetInt("Bweapon4", 1);
		// With weapon 4 owned and the note closed, the same start loads; stage 5 sends no
		// analytics line in either run.
		Run("Buttons NoteLS", "StartMission", "wait 6");
		Assert.Equal(new[] { false, true }, Active(menu.NoteLS, menu.LoadingScreen));
		Assert.Equal(menuLevel + 1, Application.loadedLevel);
		Assert.DoesNotContain("[analytics]", output.ToString());
	}

	[Theory]
	[InlineData(1)]
	[InlineData(5)]
	public void CurrentWeaponEightBlocksTheStart(int stage)
	{
		MainMenuScripting menu = Load();
		int menuLevel = Application.loadedLevel;
		PlayerPrefs.SetInt("CurrentWeapon", 8);

		// Weapon 8 stops the start at NoteLS3 on stage 1 and stage 5 alike, even after a 6-second
		// wait.
		Run("SelectStage " + stage, "StartMission", "wait 6");

		Assert.Equal(new[] { true, false }, Active(menu.NoteLS3, menu.LoadingScreen));
		Assert.Equal(menuLevel, Application.loadedLevel);

		Run("Buttons NoteLS3");
		Assert.False(menu.NoteLS3.activeSelf);
	}

	[Fact]
	public void PanelButtonsOpenAndCloseThePanels()
	{
		MainMenuScripting menu = Load();

		Run("Buttons Play");
		Assert.Equal(new[] { true, false }, Active(menu.StageSelectionPanel, menu.MainMenuPanel));
		Run("Buttons BackStage");
		Assert.Equal(new[] { false, true }, Active(menu.StageSelectionPanel, menu.MainMenuPanel));
		Run("Buttons Play", "Buttons SelectStage");
		Assert.Equal(new[] { false, true }, Active(menu.StageSelectionPanel, menu.LevelSelectionPanel));
		Run("Buttons BackLevel");
		Assert.Equal(new[] { true, false }, Active(menu.StageSelectionPanel, menu.LevelSelectionPanel));

		Run("Buttons SelectStage", "Buttons LoadOut");
		Assert.Equal(new[] { false, true, true }, Active(menu.LevelSelectionPanel, menu.GunSelectionPanel, menu.weaponModel));
		// EndsWith confirms that hiding the banner was the last line LoadOut printed; BackGun must
		// then print the banner again.
		Assert.EndsWith("[ads] banner hidden", output.ToString().TrimEnd());
		Run("Buttons InApp");
		Assert.Equal(new[] { true, false }, Active(menu.InAppPanel, menu.weaponModel));
		Run("Buttons ExitInApp");
		Assert.Equal(new[] { false, true }, Active(menu.InAppPanel, menu.weaponModel));
		Run("Buttons BackGun");
		Assert.Equal(new[] { false, true, false }, Active(menu.GunSelectionPanel, menu.LevelSelectionPanel, menu.weaponModel));
		Assert.EndsWith("[ads] banner Banner at TopLeft", output.ToString().TrimEnd());

		Run("Buttons BackLevel", "SelectStage 4", "Buttons NoteLS2");
		Assert.Equal(new[] { false, false, true }, Active(menu.NoteLS2, menu.StageSelectionPanel, menu.LevelSelectionPanel));
	}

	[Fact]
	public void UnknownButtonNameChangesNothing()
	{
		MainMenuScripting menu = Load();
		var objects = typeof(MainMenuScripting).GetFields().Where(f => f.FieldType == typeof(GameObject)).Select(f => (GameObject)f.GetValue(menu)).ToArray();
		bool[] shown = Active(objects);
		string prefs = Prefs(), printed = output.ToString();

		// Buttons does not act on Shop: every GameObject flag, the prefs file and the output must
		// stay as they were.
		Run("Buttons Shop");

		Assert.Equal(shown, Active(objects));
		Assert.Equal(prefs, Prefs());
		Assert.Equal(printed, output.ToString());
	}

	[Fact]
	public void SettingsSwapButtonsAndSoundToggles()
	{
		MainMenuScripting menu = Load();

		Run("Buttons Settings");
		Assert.Equal(new[] { false, true, true, true }, Active(menu.StartB, menu.RateB, menu.SoundB, menu.BackB));
		Run("Buttons BackSettings");
		Assert.Equal(new[] { true, false, false, false }, Active(menu.StartB, menu.RateB, menu.SoundB, menu.BackB));

		Run("Buttons Sound");
		// Each Sound press flips the volume and the saved Sound between 0 and 1, along with the
		// sprite.
		Assert.Equal(new[] { 0f, 0f }, new[] { AudioListener.volume, Pref("Sound") });
		Assert.Same(menu.soundOnOff[1], menu.SoundButton.GetComponent<Button>().image.sprite);
		Run("Buttons Sound");
		Assert.Equal(new[] { 1f, 1f }, new[] { AudioListener.volume, Pref("Sound") });
		Assert.Same(menu.soundOnOff[0], menu.SoundButton.GetComponent<Button>().image.sprite);
	}

	[Fact]
	public void QuitAsksThenNoClosesAndYesQuits()
	{
		MainMenuScripting menu = Load();

		Run("QuitBtn");
		Assert.Equal(new[] { true, true, true }, Active(menu.QuitPanel, menu.YesB, menu.NoB));
		// No must close the panel and both buttons without quitting; only Yes prints the quit
		// line.
		Run("Buttons No");
		Assert.Equal(new[] { false, false, false }, Active(menu.QuitPanel, menu.YesB, menu.NoB));
		Assert.DoesNotContain("[app] quit", output.ToString());
		Run("Buttons Yes");
		Assert.Contains("[app] quit", output.ToString());
	}

	[Fact]
	public void LinksOpenTheirPages()
	{
		Load();

		Run("Buttons RateUs", "Buttons Privacy", "gaemlink", "deals3", "deals4");

		// Splitting on \n may leave a \r at the end of a line, hence the Trim; Substring(11) drops
		// the 11-character "[url] open " prefix.
		string[] opened = output.ToString().Split('\n').Where(l => l.StartsWith("[url] open ")).ToArray();
		Assert.Equal(new[] { "https://example.com/rate", "https://example.com/privacy" }, opened.Take(2).Select(l => l.Substring(11).Trim()));
		Assert.Equal(3, opened.Skip(2).Where(l => l.Contains("play.google.com/store/apps/details?id=")).Distinct().Count());
	}

	[Fact]
	public void InAppPurchasesAnsweredUnpaidGrantNothing()
	{
		Load();
		string before = Prefs();

		Run("removeAdsbtn", "unlocklevels", "unlockweaponss", "deal1", "deal2");

		Assert.Equal(before, Prefs());
		// Trim lets the ": unpaid" check pass with \r endings; five such lines mean each command
		// asked the store once.
		Assert.Equal(5, output.ToString().Split('\n').Count(l => l.StartsWith("[store] purchase ") && l.Trim().EndsWith(": unpaid")));
	}

	[Fact]
	public void InAppPurchasesAnsweredPaidGrantTheirProducts()
	{
		Load();
		PlayerPrefs.SetInt("TotalCash", 100);
		PlayerPrefs.SetInt("TotalGold", 2);
		InAppStore.answerPaid = true;

		// With paid answers, unlocklevels sets all 20 UnlockLevel keys (stages 1 to 5 by levels 1
		// to 4) and unlockweaponss sets all 5 Bweapon keys, and the purchases together add 5000
		// cash and 20 gold to the starting 100 and 2.
		Run("unlocklevels", "unlockweaponss", "deal1", "deal2", "removeAdsbtn");

		Assert.All(Enumerable.Range(1, 5).SelectMany(s => Enumerable.Range(1, 4).Select(l => "UnlockLevel" + s + l)), key => Assert.Equal(1, Pref(key)));
		Assert.All(Enumerable.Range(0, 5), i => Assert.Equal(1, Pref("Bweapon" + i)));
		Assert.Equal(new[] { 5100, 22, 1 }, new[] { Pref("TotalCash"), Pref("TotalGold"), Pref("RemoveAds") });

		output.GetStringBuilder().Clear();
		Load();
		Run("StartMission", "wait 6");
		Assert.DoesNotContain("[ads] banner Banner", output.ToString());
		Assert.DoesNotContain("[ads] interstitial", output.ToString());
	}
}
