/*
 * Runs a Unity main menu scene: callbacks from UI buttons switch between the main, stage, level,
 * weapon, store, bonus and quit panels. PlayerPrefs holds the shared state. Start seeds the
 * first-run keys. Update redraws weapon ownership, currency totals and level locks from
 * PlayerPrefs every frame. The selection handlers write CurrentStage, CurrentLevel, CurrentWeapon,
 * rewards, target count and time limit back to it. A typical path is Play, SelectStage,
 * SelectLevel, an optional LoadOut visit (SelectedWeapon, BuyWeapon, WeaponOrder,
 * SelectCurrentWeapon), then StartMission, which shows a loading screen and, five seconds later,
 * loads the scene after this one in build order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class MainMenuScripting : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start rather than Awake, so other objects only see this menu through it once
	/// Start has run.
	/// </summary>
	public static MainMenuScripting instance;
    /// <summary>
    /// True only on the run where Start finds IsFirstTime unset.
    /// </summary>
    public bool isFirstTime1;

	public GameObject MainMenuPanel, StageSelectionPanel, LevelSelectionPanel, GunSelectionPanel, QuitPanel, InAppPanel, BonusPanel, FirstTimePanel,
    BuyButton, SelectButton; 
	public GameObject weaponModel, weaponModelMM, Price,NoteGS, ModelMainMenu,NoteLS,NoteLS2,NoteLS3, LoadingScreen, StartB, ExitB, SoundB, RateB, BackB, YesB, NoB, SoundButton, StartLevelB,PriceFT;
	/// <summary>
	/// Static and shared; mirrors the Sound key (1 on, 0 off) and decides AudioListener.volume.
	/// </summary>
	public static bool issound = true;
	/// <summary>
	/// Indexed by level 1..4; element 0 is never touched by this class.
	/// </summary>
	public GameObject[] LvLBtn;
	/// <summary>
	/// Indexed by stage minus one, so element 0 is stage 1 and element 4 is stage 5.
	/// </summary>
	public GameObject[] StagBtn;
	public Text timeLeftText, rewardGoldText, rewardCashText, missionBriefingText, TotalGoldText, totalCashText, priceCashText, priceGoldText;
	public Image RangeBar, DamageBar, AccuracyBar, ClipBar;
	public Sprite selected, unselected;
	/// <summary>
	/// Element 0 is shown while sound is on, element 1 while it is off.
	/// </summary>
	public Sprite[] soundOnOff;
	/// <summary>
	/// highlightWeapon is the weapon shown and bought in the gun panel; selectedWeapon is set
	/// separately, by WeaponOrder or firstTimeMp5Select, and is what SelectCurrentWeapon stores.
	/// The prices come from the last SelectedWeapon call; targets, time and rewards come from the
	/// last SelectLevel call.
	/// </summary>
	private int targets, time, cashReward, goldReward, selectedWeapon, highlightWeapon, priceGold, priceCash;
    /// <summary>
    /// Copy of the IsFirstTime key, which reads as 0 when the key has never been written.
    /// </summary>
    private int firstTime1;
	public string rateURL, PrivacyURL;

	/// <summary>
	/// Reset to 0 every time this menu starts.
	/// </summary>
	public static int failCounter = 0;

	public AudioSource[] allAudios;




	/// <summary>
	/// Restores global settings, picks the opening panel, seeds first-run keys and applies the
	/// saved sound state.
	/// </summary>
	void Start ()
	{
        // Keeps the device screen from dimming while the menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		failCounter = 0;
		// highlightWeapon is still 0 here, so the first weapon model is shown.
		weaponModel.transform.GetChild (highlightWeapon).gameObject.SetActive (true);
		// Time.timeScale is global and survives scene loads, so it is put back to normal speed
		// here.
		Time.timeScale = 1;
        // When isNext is set, the menu opens directly on level selection with StartLevelB hidden.
        // Both branches request the same top-left banner.
        if (GameManagerScript.isNext == true)
        {
            LevelSelectionPanel.SetActive(true);
            MainMenuPanel.SetActive(false);
            StartLevelB.SetActive(false);
            _ads_manager.Instance._show_admob_Banner_new(GoogleMobileAds.Api.AdPosition.TopLeft, GoogleMobileAds.Api.AdSize.Banner, true);
        }
        else
        {
            _ads_manager.Instance._show_admob_Banner_new(GoogleMobileAds.Api.AdPosition.TopLeft, GoogleMobileAds.Api.AdSize.Banner, true);

        }

        // A fresh install reads 0, which shows the bonus and first-time panels and sets
        // CurrentStage, IsFirstTime and Sound. Because IsFirstTime is then 1, this runs only once
        // per install.
        firstTime1 = PlayerPrefs.GetInt("IsFirstTime");
        if (firstTime1 == 0)
        {
            BonusPanel.SetActive(true);
            FirstTimePanel.SetActive(true);
            PlayerPrefs.SetInt("CurrentStage", 1);
            PlayerPrefs.SetInt("IsFirstTime", 1);
            isFirstTime1 = true;
            PlayerPrefs.SetInt("Sound", 1);
        }
        else if (firstTime1 == 1 && GameManagerScript.isNext == false)
        {
            isFirstTime1 = false;
            MainMenuPanel.SetActive(true);
        }

        // Any stored value other than 1 counts as sound off.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            issound = true;
        }
        else
        {
            issound = false;
        }

		SoundButton.GetComponent <Button>().image.sprite = issound ? soundOnOff[0] : soundOnOff[1];

		instance = this;

        // Written on every start, so the first level of stage 1 is always playable.
        PlayerPrefs.SetInt("UnlockLevel11", 1);
       

        // Writes the Sound key back, so an unexpected stored value is normalized to 0.
        if (issound == false)
        {
            AudioListener.volume = 0;
            PlayerPrefs.SetInt("Sound", 0);
        }
        else
        {
            AudioListener.volume = 1;
            PlayerPrefs.SetInt("Sound", 1);
        }
        



    }

    /// <summary>
    /// Runs every frame and rereads PlayerPrefs, so purchases and handler changes appear on the
    /// next frame without any explicit refresh.
    /// </summary>
    void Update()
    {
       
        // Gun panel children 0..4 map to weapons 0..4. The first child of each is the icon: white
        // when Bweapon<i> is 1 (owned), black otherwise.
        for (int i = 0; i < 5; i++)
        {
            if (PlayerPrefs.GetInt("Bweapon" + i) == 1)
            {
                GunSelectionPanel.transform.GetChild(i).transform.GetChild(0).transform.GetComponent<Image>().color = Color.white;
            }
            else
            {
                GunSelectionPanel.transform.GetChild(i).transform.GetChild(0).transform.GetComponent<Image>().color = Color.black;
            }
        }

        // Only the highlighted weapon's slot sprite and 3D model are active. Because this runs
        // every frame, it overrides SetActive calls on the model's children made in Start or
        // LoadOut.
        for (int k = 0; k < 5; k++)
        {
            if (highlightWeapon == k)
            {
                GunSelectionPanel.transform.GetChild(k).transform.GetComponent<Image>().sprite = selected;
                weaponModel.transform.GetChild(k).gameObject.SetActive(true);
            }
            else
            {
                GunSelectionPanel.transform.GetChild(k).transform.GetComponent<Image>().sprite = unselected;
                weaponModel.transform.GetChild(k).gameObject.SetActive(false);
            }
        }

        totalCashText.text = PlayerPrefs.GetInt("TotalCash").ToString();
        TotalGoldText.text = PlayerPrefs.GetInt("TotalGold").ToString();


        // Level buttons 1..4 are children 1..4 of the panel, each made interactable by its
        // UnlockLevel<stage><level> key. Child 0 is left alone here. The key concatenates stage
        // and j, e.g. stage 2, j = 3 gives "UnlockLevel23".
        if (PlayerPrefs.GetInt("CurrentStage") == 1)
        {
            for (int j = 1; j < 5; j++)
            {
                if (PlayerPrefs.GetInt("UnlockLevel1" + j) == 1)
                {
                    LevelSelectionPanel.transform.GetChild(j).gameObject.GetComponent<Button>().interactable = true;
                }
                else
                {
                    LevelSelectionPanel.transform.GetChild(j).gameObject.GetComponent<Button>().interactable = false;
                }
            }
            // Only the current stage's StagBtn animator runs. A CurrentStage outside 1..5 matches
            // no block, so the level buttons and animators keep their previous state.
            StagBtn[0].GetComponent<Animator>().enabled = true;
            StagBtn[1].GetComponent<Animator>().enabled = false;
            StagBtn[2].GetComponent<Animator>().enabled = false;
            StagBtn[3].GetComponent<Animator>().enabled = false;
            StagBtn[4].GetComponent<Animator>().enabled = false;
        }

        if (PlayerPrefs.GetInt("CurrentStage") == 2)
        {
            for (int j = 1; j < 5; j++)
            {
                if (PlayerPrefs.GetInt("UnlockLevel2" + j) == 1)
                {
                    LevelSelectionPanel.transform.GetChild(j).gameObject.GetComponent<Button>().interactable = true;
                }
                else
                {
                    LevelSelectionPanel.transform.GetChild(j).gameObject.GetComponent<Button>().interactable = false;
                }
            }
            StagBtn[0].GetComponent<Animator>().enabled = false;
            StagBtn[1].GetComponent<Animator>().enabled = true;
            StagBtn[2].GetComponent<Animator>().enabled = false;
            StagBtn[3].GetComponent<Animator>().enabled = false;
            StagBtn[4].GetComponent<Animator>().enabled = false;
        }

        if (PlayerPrefs.GetInt("CurrentStage") == 3)
        {
            for (int j = 1; j < 5; j++)
            {
                if (PlayerPrefs.GetInt("UnlockLevel3" + j) == 1)
                {
                    LevelSelectionPanel.transform.GetChild(j).gameObject.GetComponent<Button>().interactable = true;
                }
                else
                {
                    LevelSelectionPanel.transform.GetChild(j).gameObject.GetComponent<Button>().interactable = false;
                }
            }
            StagBtn[0].GetComponent<Animator>().enabled = false;
            StagBtn[1].GetComponent<Animator>().enabled = false;
            StagBtn[2].GetComponent<Animator>().enabled = true;
            StagBtn[3].GetComponent<Animator>().enabled = false;
            StagBtn[4].GetComponent<Animator>().enabled = false;
        }

        if (PlayerPrefs.GetInt("CurrentStage") == 4)
        {
            for (int j = 1; j < 5; j++)
            {
                if (PlayerPrefs.GetInt("UnlockLevel4" + j) == 1)
                {
                    LevelSelectionPanel.transform.GetChild(j).gameObject.GetComponent<Button>().interactable = true;
                }
                else
                {
                    LevelSelectionPanel.transform.GetChild(j).gameObject.GetComponent<Button>().interactable = false;
                }
            }
            StagBtn[0].GetComponent<Animator>().enabled = false;
            StagBtn[1].GetComponent<Animator>().enabled = false;
            StagBtn[2].GetComponent<Animator>().enabled = false;
            StagBtn[3].GetComponent<Animator>().enabled = true;
            StagBtn[4].GetComponent<Animator>().enabled = false;
        }

        if (PlayerPrefs.GetInt("CurrentStage") == 5)
        {
            for (int j = 1; j < 5; j++)
            {
                if (PlayerPrefs.GetInt("UnlockLevel5" + j) == 1)
                {
                    LevelSelectionPanel.transform.GetChild(j).gameObject.GetComponent<Button>().interactable = true;
                }
                else
                {
                    LevelSelectionPanel.transform.GetChild(j).gameObject.GetComponent<Button>().interactable = false;
                }
            }
            StagBtn[0].GetComponent<Animator>().enabled = false;
            StagBtn[1].GetComponent<Animator>().enabled = false;
            StagBtn[2].GetComponent<Animator>().enabled = false;
            StagBtn[3].GetComponent<Animator>().enabled = false;
            StagBtn[4].GetComponent<Animator>().enabled = true;
        }
      


    }


	/// <summary>
	/// Called when a weapon slot is tapped. Shows Buy or Select depending on ownership, moves the
	/// highlight, and loads that weapon's stat bars and price into the fields BuyWeapon reads.
	/// </summary>
	public void SelectedWeapon (int weapon)
	{
		if (PlayerPrefs.GetInt ("Bweapon" + weapon) == 1) {
			BuyButton.SetActive (false);
			Price.SetActive (false);
			SelectButton.SetActive (true);
		} else {
			BuyButton.SetActive (true);
			SelectButton.SetActive (false);
			Price.SetActive (true);
		}

		highlightWeapon = weapon;

        // Fixed per-weapon stats and prices. For example, weapon 3 costs 4000 cash and 15 gold. An
        // index outside 0..4 keeps the previous bars and prices.
        if (weapon == 0)
        {
            DamageBar.GetComponent<Image>().fillAmount = 0.7f;
            RangeBar.GetComponent<Image>().fillAmount = 0.5f;
            ClipBar.GetComponent<Image>().fillAmount = 0.65f;
            AccuracyBar.GetComponent<Image>().fillAmount = 0.75f;
            priceCash = 500;
            priceGold = 1;
        }
        if (weapon == 1)
        {
            DamageBar.GetComponent<Image>().fillAmount = 0.85f;
            RangeBar.GetComponent<Image>().fillAmount = 0.41f;
            ClipBar.GetComponent<Image>().fillAmount = 0.15f;
            AccuracyBar.GetComponent<Image>().fillAmount = 0.58f;
            priceCash = 1000;
            priceGold = 5;

        }
        if (weapon == 2)
        {
            DamageBar.GetComponent<Image>().fillAmount = 0.58f;
            RangeBar.GetComponent<Image>().fillAmount = 0.7f;
            ClipBar.GetComponent<Image>().fillAmount = 0.6f;
            AccuracyBar.GetComponent<Image>().fillAmount = 0.7f;
            priceCash = 2500;
            priceGold = 10;
        }
        if (weapon == 3)
        {
            DamageBar.GetComponent<Image>().fillAmount = 0.92f;
            RangeBar.GetComponent<Image>().fillAmount = 0.93f;
            ClipBar.GetComponent<Image>().fillAmount = 0.3f;
            AccuracyBar.GetComponent<Image>().fillAmount = 1f;
            priceCash = 4000;
            priceGold = 15;
        }
        if (weapon == 4)
        {
            DamageBar.GetComponent<Image>().fillAmount = 1f;
            RangeBar.GetComponent<Image>().fillAmount = 1f;
            ClipBar.GetComponent<Image>().fillAmount = 0.15f;
            AccuracyBar.GetComponent<Image>().fillAmount = 0.5f;
            priceCash = 5000;
            priceGold = 20;
        }

		priceCashText.text = priceCash.ToString();
		priceGoldText.text = priceGold.ToString();
	}

	/// <summary>
	/// Saves selectedWeapon as CurrentWeapon and returns to level selection. highlightWeapon is not
	/// used here, so WeaponOrder must already have set the choice.
	/// </summary>
	public void SelectCurrentWeapon ()
	{
		PlayerPrefs.SetInt ("CurrentWeapon", selectedWeapon);
		GunSelectionPanel.SetActive (false);
		LevelSelectionPanel.SetActive (true);
		weaponModel.SetActive (false);
	}


	public void WeaponOrder (int weaponNo)
	{
		selectedWeapon = weaponNo;
	}

	/// <summary>
	/// Buys highlightWeapon at the prices from the last SelectedWeapon call, so that call must come
	/// first.
	/// </summary>
	public void BuyWeapon ()
	{
        // During the first-run flow, the first-time panel is swapped for NoteGS whether or not the
        // purchase succeeds.
        if (FirstTimePanel.activeSelf)
        {
            FirstTimePanel.SetActive(false);
			NoteGS.SetActive (true);
        }

		// Both currencies must cover the price, and both are deducted. For example, weapon 2 (2500
		// cash, 10 gold) with 3000 cash and 12 gold leaves 500 cash and 2 gold.
		if (PlayerPrefs.GetInt ("TotalCash") >= priceCash && PlayerPrefs.GetInt ("TotalGold") >= priceGold) {
			PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") - priceCash);
			PlayerPrefs.SetInt ("TotalGold", PlayerPrefs.GetInt ("TotalGold") - priceGold);
			PlayerPrefs.SetInt ("Bweapon" + highlightWeapon, 1);
			BuyButton.SetActive (false);
			Price.SetActive (false);
			SelectButton.SetActive (true);
		} else {
			// If either currency is short, the store panel opens and the weapon model is hidden so
			// it does not show over the store.
			InAppPanel.SetActive (true);
			weaponModel.SetActive (false);
		}
	}

	/// <summary>
	/// CurrentStage is written before SelectLevel(1) runs, because SelectLevel looks up targets and
	/// time by the stage stored in PlayerPrefs.
	/// </summary>
	public void SelectStage (int stage)
	{

		PlayerPrefs.SetInt ("CurrentStage", stage);
		SelectLevel (1);

		// Stage 4 also shows the NoteLS2 notice. Its "NoteLS2" button later moves on to level
		// selection.
		if (PlayerPrefs.GetInt ("CurrentStage") == 4) {
			NoteLS2.SetActive (true);
		} else {
			NoteLS2.SetActive (false);
		}

		// Stage panel children 1..5 correspond to stages 1..5, and the first child of each is the
		// selection marker. Child 0 is skipped, so the argument stage indexes its child directly.
		for (int i = 1; i < 6; i++) {
			StageSelectionPanel.transform.GetChild (i).gameObject.transform.GetChild (0).gameObject.SetActive (false);
		}
		StageSelectionPanel.transform.GetChild (stage).gameObject.transform.GetChild (0).gameObject.SetActive (true);
	

	}

	/// <summary>
	/// Writes the chosen level's reward, target count and time limit to PlayerPrefs and fills in
	/// the briefing panel.
	/// </summary>
	public void SelectLevel (int level)
	{
		// Child 0 of the level panel is turned on here and is never touched by Update's lock loop.
		LevelSelectionPanel.transform.GetChild(0).gameObject.SetActive(true);
		PlayerPrefs.SetInt ("CurrentLevel", level);
		// The reward scales with the level: cash is 250 × level and gold equals level, so level 3
		// gives 750 cash and 3 gold. Any other level leaves the previous values, which are still
		// written below.
		if (level == 1) {
			cashReward = 250;
			goldReward = 1;
			LvLBtn[1].GetComponent<Animator> ().enabled = true;
			LvLBtn[2].GetComponent<Animator> ().enabled = false;
			LvLBtn[3].GetComponent<Animator> ().enabled = false;
			LvLBtn[4].GetComponent<Animator> ().enabled = false;
			
		} else if (level == 2) {
			cashReward = 500;
			goldReward = 2;
			LvLBtn[2].GetComponent<Animator> ().enabled = true;
			LvLBtn[1].GetComponent<Animator> ().enabled = false;
			LvLBtn[3].GetComponent<Animator> ().enabled = false;
			LvLBtn[4].GetComponent<Animator> ().enabled = false;
		
		} else if (level == 3) {
			cashReward = 750;
			goldReward = 3;
			LvLBtn[3].GetComponent<Animator> ().enabled = true;
			LvLBtn[2].GetComponent<Animator> ().enabled = false;
			LvLBtn[1].GetComponent<Animator> ().enabled = false;
			LvLBtn[4].GetComponent<Animator> ().enabled = false;
			
		} else if (level == 4) {
			cashReward = 1000;
			goldReward = 4;
			LvLBtn[4].GetComponent<Animator> ().enabled = true;
			LvLBtn[2].GetComponent<Animator> ().enabled = false;
			LvLBtn[3].GetComponent<Animator> ().enabled = false;
			LvLBtn[1].GetComponent<Animator> ().enabled = false;
		}
		// The reward keys depend only on the level. The target count and time below also depend on
		// CurrentStage.
		PlayerPrefs.SetInt ("CashReward", cashReward);
		PlayerPrefs.SetInt ("GoldReward", goldReward);
		// Each stage × level pair has a fixed table of targets, seconds and briefing text. For
		// example, stage 3 level 4 gives 10 targets and 280 s. The level-button animators are set
		// again here in the same pattern as above.
		if (PlayerPrefs.GetInt ("CurrentStage") == 1) {
			if (level == 1) {
				targets = 1;
				time = 190;
				missionBriefingText.text = "Clear this first WareHouse by eliminating all the targets! Good Luck Sarge!";
                LvLBtn[1].GetComponent<Animator> ().enabled = true;
                LvLBtn[2].GetComponent<Animator> ().enabled = false;
                LvLBtn[3].GetComponent<Animator> ().enabled = false;
				LvLBtn[4].GetComponent<Animator> ().enabled = false;
			}
			if (level == 2) {
				targets = 2;
				time = 190;
				missionBriefingText.text = "Same Objective Sarge , Clear the second WareHouse! Be Careful!";

                LvLBtn[1].GetComponent<Animator> ().enabled = false;
                LvLBtn[2].GetComponent<Animator> ().enabled = true;
                LvLBtn[3].GetComponent<Animator> ().enabled = false;
				LvLBtn[4].GetComponent<Animator> ().enabled = false;
			}
			if (level == 3) {
				targets = 3;
				time = 190;
				missionBriefingText.text = " Eliminate all the targets ! Keep Up the Good Work Sarge!";
                LvLBtn[1].GetComponent<Animator> ().enabled = false;
                LvLBtn[2].GetComponent<Animator> ().enabled = false;
                LvLBtn[3].GetComponent<Animator> ().enabled = true;
				LvLBtn[4].GetComponent<Animator> ().enabled = false;
			}
			if (level == 4) {
                targets = 3;
                time = 190;
                missionBriefingText.text = " Last WareHouse Sarge ! Kill them all!";

                LvLBtn[2].GetComponent<Animator>().enabled = false;
                LvLBtn[1].GetComponent<Animator>().enabled = false;
                LvLBtn[3].GetComponent<Animator>().enabled = false;
                LvLBtn[4].GetComponent<Animator>().enabled = true;

            }

		} else if (PlayerPrefs.GetInt ("CurrentStage") == 2) {
			if (level == 1) {
				targets = 2;
				time = 180;
				missionBriefingText.text = " Clear The Ground Floor by Eliminating all the targets! Be Careful Sarge!";
                LvLBtn[1].GetComponent<Animator> ().enabled = true;
                LvLBtn[2].GetComponent<Animator> ().enabled = false;
                LvLBtn[3].GetComponent<Animator> ().enabled = false;
				LvLBtn[4].GetComponent<Animator> ().enabled = false;
			
			}
			if (level == 2) {
				targets = 2;
				time = 180;
                missionBriefingText.text = " You know the drill Sarge! Clear the Basement !";
                LvLBtn[1].GetComponent<Animator>().enabled = false;
                LvLBtn[2].GetComponent<Animator>().enabled = true;
                LvLBtn[3].GetComponent<Animator>().enabled = false;
                LvLBtn[4].GetComponent<Animator>().enabled = false;
			}
			if (level == 3) {
				targets = 3;
				time = 190;
				missionBriefingText.text = "Enter through door and eleminate all enemies! Good Luck Sarge!";

                LvLBtn[1].GetComponent<Animator> ().enabled = false;
                LvLBtn[2].GetComponent<Animator> ().enabled = false;
                LvLBtn[3].GetComponent<Animator> ().enabled = true;
				LvLBtn[4].GetComponent<Animator> ().enabled = false;
			}
			if (level == 4) {
				targets = 5;
				time = 280;
				missionBriefingText.text = " Sarge, You must Clear this building floor by floor! Dont Die yet !";

                LvLBtn[1].GetComponent<Animator> ().enabled = false;
                LvLBtn[2].GetComponent<Animator> ().enabled = false;
                LvLBtn[3].GetComponent<Animator> ().enabled = false;
                LvLBtn[4].GetComponent<Animator>().enabled = true;
			}

		} else if (PlayerPrefs.GetInt ("CurrentStage") == 3) {
			if (level == 1) {
				targets = 3;
				time = 180;
				missionBriefingText.text = "Search this area and kill all the targets! GoodLuck Sarge!";

                LvLBtn[1].GetComponent<Animator> ().enabled = true;
                LvLBtn[2].GetComponent<Animator> ().enabled = false;
                LvLBtn[3].GetComponent<Animator> ().enabled = false;
				LvLBtn[4].GetComponent<Animator> ().enabled = false;
			}
			if (level == 2) {
				targets = 4;
				time = 180;
				missionBriefingText.text = " Same Objective Sarge ! I know you can do it!";
                LvLBtn[1].GetComponent<Animator>().enabled = false;
                LvLBtn[2].GetComponent<Animator>().enabled = true;
                LvLBtn[3].GetComponent<Animator>().enabled = false;
                LvLBtn[4].GetComponent<Animator>().enabled = false;
			}
			if (level == 3) {
				targets = 4;
				time = 100;
				missionBriefingText.text = " Cafeteria Ahead! They already know you are there! Dont expect Food but Bullets! ";

				LvLBtn[1].GetComponent<Animator> ().enabled = false;
				LvLBtn[2].GetComponent<Animator> ().enabled = false;
				LvLBtn[3].GetComponent<Animator> ().enabled = true;
				LvLBtn[4].GetComponent<Animator> ().enabled = false;
			}
			if (level == 4) {
				targets = 10;
				time = 280;
				missionBriefingText.text = " Backup is Here! Now Clear thier fancy offices again! Don't Die ! ";

				LvLBtn[1].GetComponent<Animator> ().enabled = false;
				LvLBtn[2].GetComponent<Animator> ().enabled = false;
				LvLBtn[3].GetComponent<Animator> ().enabled = false;
                LvLBtn[4].GetComponent<Animator>().enabled = true;
			}
		} else if (PlayerPrefs.GetInt ("CurrentStage") == 4) {
			if (level == 1) {
				targets = 6;
				time = 180;
				missionBriefingText.text = " Move around the base and kill the remaining soldiers ! Be Careful!";

				LvLBtn[1].GetComponent<Animator> ().enabled = true;
				LvLBtn[2].GetComponent<Animator> ().enabled = false;
				LvLBtn[3].GetComponent<Animator> ().enabled = false;
				LvLBtn[4].GetComponent<Animator> ().enabled = false;

			}
			if (level == 2) {
				targets = 7;
				time = 200;
				missionBriefingText.text = "Kill the enemies guarding the building ! Good Luck Sarge!";

				LvLBtn[1].GetComponent<Animator> ().enabled = false;
				LvLBtn[2].GetComponent<Animator> ().enabled = true;
				LvLBtn[3].GetComponent<Animator> ().enabled = false;
				LvLBtn[4].GetComponent<Animator> ().enabled = false;

			}
			if (level == 3) {
				targets = 9;
				time = 200;
				missionBriefingText.text = " Backup is here ! You must Clear this Building Again Sarge!";
				LvLBtn[1].GetComponent<Animator> ().enabled = false;
				LvLBtn[2].GetComponent<Animator> ().enabled = false;
				LvLBtn[3].GetComponent<Animator> ().enabled = true;
				LvLBtn[4].GetComponent<Animator> ().enabled = false;
			}
			if (level == 4) {
				targets = 12;
				time = 240;
				missionBriefingText.text = " They are hiding in the WareHouse! Find and Kill them!";
				LvLBtn[1].GetComponent<Animator> ().enabled = false;
				LvLBtn[2].GetComponent<Animator> ().enabled = false;
				LvLBtn[3].GetComponent<Animator> ().enabled = false;
                LvLBtn[4].GetComponent<Animator>().enabled = true;
			}
		} else if (PlayerPrefs.GetInt ("CurrentStage") == 5) {
			if (level == 1) {
				targets = 4;
				time = 200;
				missionBriefingText.text = "Look Out for the Backup! Kill them all Sarge! ";

				LvLBtn[1].GetComponent<Animator> ().enabled = true;
				LvLBtn[2].GetComponent<Animator> ().enabled = false;
				LvLBtn[3].GetComponent<Animator> ().enabled = false;
				LvLBtn[4].GetComponent<Animator> ().enabled = false;
			
			}
			if (level == 2) {
				targets = 2;
				time = 200;
				missionBriefingText.text = " Air Support is Here ! Take out the rocket Launcher and Destroy the Helicopters!";

				LvLBtn[1].GetComponent<Animator> ().enabled = false;
				LvLBtn[2].GetComponent<Animator> ().enabled = true;
				LvLBtn[3].GetComponent<Animator> ().enabled = false;
				LvLBtn[4].GetComponent<Animator> ().enabled = false;
			
			}
			if (level == 3) {
				targets = 5;
				time = 180;
				missionBriefingText.text = " More Air Drop ! Look Out Sarge !!";

				LvLBtn[1].GetComponent<Animator> ().enabled = false;
				LvLBtn[2].GetComponent<Animator> ().enabled = false;
				LvLBtn[3].GetComponent<Animator> ().enabled = true;
				LvLBtn[4].GetComponent<Animator> ().enabled = false;
			
			}
			if (level == 4) {
				targets = 4;
				time = 300;
				missionBriefingText.text = " Dont Let the Leader Escape ! Destroy his Helicopter !";

				LvLBtn[1].GetComponent<Animator> ().enabled = false;
				LvLBtn[2].GetComponent<Animator> ().enabled = false;
				LvLBtn[3].GetComponent<Animator> ().enabled = false;
                LvLBtn[4].GetComponent<Animator>().enabled = true;
			}
		}
		// For a stage or level outside the table, the target count and time keep the values from
		// the last successful call.
		PlayerPrefs.SetInt ("TotalTarget", targets);
		PlayerPrefs.SetInt ("TotalTime", time);
		rewardCashText.text = cashReward.ToString ();
		rewardGoldText.text = goldReward.ToString ();
		// Shown as, for example, ":190 s".
		timeLeftText.text = ":" + time + " s";
	}



	/// <summary>
	/// Checks weapon requirements, then shows the loading screen and schedules AfterLoading five
	/// seconds later. The ad calls at the end run even when the mission is blocked by a notice.
	/// </summary>
	public void StartMission ()
	{
		// On stage 5, levels 2 and 4 require weapon 4 to be owned (Bweapon4 = 1); otherwise the
		// NoteLS notice is shown. Levels 1 and 3, like the other stages, are only blocked when
		// CurrentWeapon is 8.
		if (PlayerPrefs.GetInt ("CurrentStage") == 5) {
			if (PlayerPrefs.GetInt ("CurrentLevel") == 2 || PlayerPrefs.GetInt ("CurrentLevel") == 4) {
				if (PlayerPrefs.GetInt ("Bweapon" + 4) == 1) {
					LoadingScreen.SetActive (true);
					// Invoke looks the method up by name, so renaming AfterLoading would silently
					// stop the scene change.
					Invoke ("AfterLoading", 5f);
				} else {
					NoteLS.SetActive (true);
				}
			} else if (PlayerPrefs.GetInt ("CurrentLevel") == 1 || PlayerPrefs.GetInt ("CurrentLevel") == 3) {
				if (PlayerPrefs.GetInt ("CurrentWeapon") == 8) {
					NoteLS3.SetActive (true);
				} else {
					LoadingScreen.SetActive (true);
					Invoke ("AfterLoading", 5f);
				}
			}
		} else {
			if (PlayerPrefs.GetInt ("CurrentWeapon") == 8) {
				NoteLS3.SetActive (true);
			} else {
				LoadingScreen.SetActive (true);
               
				Invoke ("AfterLoading", 5f);
                
                // Only the non-stage-5 path sends an analytics event. Its name carries the stage,
                // for example "level_start_s3", and the level is sent as level_index.
                string eName = "level_start_s" + PlayerPrefs.GetInt("CurrentStage");

                Dictionary<string, object> eParams = new Dictionary<string, object>();
                eParams.Add("level_index", PlayerPrefs.GetInt("CurrentLevel"));
                UnityEngine.Analytics.Analytics.CustomEvent(eName, eParams);

            }
		}

        _ads_manager.Instance.hideBanner(false);
        _ads_manager.Instance._show_admob_interstitial_Ad();

    }

	/// <summary>
	/// Loads the scene whose build index follows the current one.
	/// </summary>
	public void AfterLoading ()
	{
		Application.LoadLevel (Application.loadedLevel + 1);
	}

	/// <summary>
	/// Shows the buy button and the first-time price and stores 4 as CurrentWeapon, but sets
	/// selectedWeapon to 0. A later SelectCurrentWeapon without a WeaponOrder call would therefore
	/// overwrite CurrentWeapon with 0.
	/// </summary>
	public void firstTimeMp5Select ()
	{
		BuyButton.SetActive (true);
		PriceFT.SetActive (true);
		PlayerPrefs.SetInt ("CurrentWeapon", 4);
		selectedWeapon = 0;
	}

	/// <summary>
	/// Single dispatcher for menu buttons, matched by exact, case-sensitive name. A name that
	/// matches nothing does nothing.
	/// </summary>
	public void Buttons (string btnName)
	{
		if (btnName == "SelectStage") {
			StageSelectionPanel.SetActive (false);
			LevelSelectionPanel.SetActive (true);
		
		} else if (btnName == "BackLevel") {
			LevelSelectionPanel.SetActive (false);
			StageSelectionPanel.SetActive (true);
		
		} else if (btnName == "LoadOut") {
			LevelSelectionPanel.SetActive (false);
			GunSelectionPanel.SetActive (true);
			weaponModel.SetActive (true);
			weaponModel.transform.GetChild (highlightWeapon).gameObject.SetActive (true);
           
            // The banner is hidden while the weapon panel is open and shown again by BackGun.
            _ads_manager.Instance.hideBanner(false);

        } else if (btnName == "BackGun") {
			GunSelectionPanel.SetActive (false);
			LevelSelectionPanel.SetActive (true);
			weaponModel.SetActive (false);

            _ads_manager.Instance._show_admob_Banner_new(GoogleMobileAds.Api.AdPosition.TopLeft, GoogleMobileAds.Api.AdSize.Banner, false);
        } else if (btnName == "BackStage") {
			StageSelectionPanel.SetActive (false);		
			MainMenuPanel.SetActive (true);

		} else if (btnName == "Play") {
			StageSelectionPanel.SetActive (true);
			MainMenuPanel.SetActive (false);

		} else if (btnName == "Sound") {

			// Same sound logic as Start: the sprite, AudioListener.volume and the Sound key all
			// follow the new issound value.
			issound = !issound;
			SoundButton.GetComponent <Button> ().image.sprite = issound ? soundOnOff [0] : soundOnOff [1];

			if (issound == false) {
				AudioListener.volume = 0;
				PlayerPrefs.SetInt ("Sound", 0);
			} else {
				AudioListener.volume = 1;
				PlayerPrefs.SetInt ("Sound", 1);
			}

		} else if (btnName == "RateUs") {
			Application.OpenURL (rateURL);
		} else if (btnName == "Privacy") {
			Application.OpenURL (PrivacyURL);
		} else if (btnName == "Yes") {
			Application.Quit ();
		} else if (btnName == "No") {
			YesB.SetActive (false);
			NoB.SetActive (false);
			QuitPanel.SetActive (false);

		} else if (btnName == "InApp") {
			InAppPanel.SetActive (true);
			weaponModel.SetActive (false);

		} else if (btnName == "ExitInApp") {
			InAppPanel.SetActive (false);
			weaponModel.SetActive (true);
		} else if (btnName == "ExitBonus") {
            // Adds 500 cash and 1 gold on every press, then opens the gun panel. This is how the
            // first-run bonus leads into weapon selection.
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + 500);
            PlayerPrefs.SetInt("TotalGold", PlayerPrefs.GetInt("TotalGold") + 1);
            BonusPanel.SetActive (false);
			GunSelectionPanel.SetActive (true);
		} else if (btnName == "NoteOK") {
			NoteGS.SetActive (false);
			GunSelectionPanel.SetActive (false);
			MainMenuPanel.SetActive (true);
		} else if (btnName == "Settings") {
			OpenSettings ();
		} else if (btnName == "BackSettings") {
			ExitSettings ();
		} else if (btnName == "NoteLS") {
			NoteLS.SetActive (false);
		} else if (btnName == "NoteLS2") {
			NoteLS2.SetActive (false);
			StageSelectionPanel.SetActive (false);
			LevelSelectionPanel.SetActive (true);
		} else if (btnName == "NoteLS3") {
			NoteLS3.SetActive (false);
		}

	}

	/// <summary>
	/// Opens an external store page through Application.OpenURL.
	/// </summary>
	public void gaemlink ()
	{
		
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.soldavia.helicopterstrike.gunshipwars&utm=exitstaticspider");
	
	}

	/// <summary>
	/// Shows the quit confirmation. "Yes" quits the application and "No" hides the same three
	/// objects again.
	/// </summary>
	public void QuitBtn ()
	{
		YesB.SetActive (true);
		NoB.SetActive (true);
		QuitPanel.SetActive (true);
	}

	/// <summary>
	/// Swaps the start button for the rate, sound and back buttons. ExitSettings reverses exactly
	/// these four objects.
	/// </summary>
	public void OpenSettings ()
	{
		StartB.SetActive (false);

		RateB.SetActive (true);
		SoundB.SetActive (true);
		BackB.SetActive (true);
	}

	public void ExitSettings ()
	{
		RateB.SetActive (false);
		SoundB.SetActive (false);
		BackB.SetActive (false);
		StartB.SetActive (true);
	}
	
	/// <summary>
	/// The RemoveAds flag is set and the banner hidden only when InAppStore.Purchase returns true.
	/// </summary>
	public void removeAdsbtn(){
        if (InAppStore.Purchase("remove_ads"))
        {
            PlayerPrefs.SetInt("RemoveAds", 1);
            _ads_manager.Instance.hideBanner(false);
        }
    }

    /// <summary>
    /// After a successful purchase, sets all 20 keys from UnlockLevel11 to UnlockLevel54, using the
    /// same stage-then-level concatenation that Update reads. The buttons unlock on the next frame.
    /// </summary>
    public void unlocklevels()
    {
        if (InAppStore.Purchase("unlock_levels"))
        {
            for (int stage = 1; stage < 6; stage++)
            {
                for (int level = 1; level < 5; level++)
                {
                    PlayerPrefs.SetInt("UnlockLevel" + stage + level, 1);
                }
            }
        }
    }

    /// <summary>
    /// After a successful purchase, marks weapons 0..4 as owned. Update turns their icons white on
    /// the next frame.
    /// </summary>
    public void unlockweaponss()
    {
        if (InAppStore.Purchase("unlock_weapons"))
        {
            for (int i = 0; i < 5; i++)
            {
                PlayerPrefs.SetInt("Bweapon" + i, 1);
            }
        }
    }

    /// <summary>
    /// Adds 5000 cash after a successful purchase.
    /// </summary>
    public void deal1()
    {
        if (InAppStore.Purchase("deal1"))
        {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + 5000);
        }
    }
    /// <summary>
    /// Adds 20 gold after a successful purchase.
    /// </summary>
    public void deal2()
    {
        if (InAppStore.Purchase("deal2"))
        {
            PlayerPrefs.SetInt("TotalGold", PlayerPrefs.GetInt("TotalGold") + 20);
        }
    }
    /// <summary>
    /// Opens an external store page rather than making a purchase.
    /// </summary>
    public void deals3()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.soldavia.helicopterstrike.gunshipwars");
    }
    /// <summary>
    /// Opens an external store page rather than making a purchase.
    /// </summary>
    public void deals4()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.soldavia.police.car.parking.city.highway");
    }

}
