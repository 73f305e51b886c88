/*
 * Runs in the gameplay scene, where it tracks XP, handles level-ups, shows the night-vision button
 * by in-game hour and handles the back key. IncreaseInXp receives XP gains: it stores the running
 * total in UserPrefs, raises the level while the total meets the per-level thresholds, and
 * refreshes the bar through setXp, which also saves XP. Each frame, Update drives GameManager's
 * clock advance, checks Escape, and toggles night vision from the weather system's Hour. Popups
 * that coroutines queue wait until no PopUp-tagged object is left.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {


    public Text XpText;
    public Image XpFill;

    private float CurrentLevelXP;
    private float MaxLevelXP;

    public GameObject Lioness;

    public GameObject Cub;

    public UniStormMobileWeatherSystem_C UniStrom;

    public GameObject DenStats;

    bool ActiveNightVision;

    void Start()
    {
        if (UserPrefs.FirstTimeGameRun)
        {
            UserPrefs.Load();
        }
        Start_Xp();

        AdsManager.Instance.RequestAd();

        // Update reads UniStrom.Hour every frame, so the scene needs a UniStorm-tagged object.
        UniStrom = GameObject.FindWithTag("UniStorm").GetComponent<UniStormMobileWeatherSystem_C>();
    }

    void Update()
    {
        GameManager.Instance.Update_IncreaseTime();

        checkifGameQuit();

        // Night is an Hour above 18 up to 24, or from 0 up to but not including 7. Example: 18.5
        // shows the button, and exactly 18 or 7 hides it.
        if ((UniStrom.Hour > 18f && UniStrom.Hour <= 24f) || (UniStrom.Hour >= 0f && UniStrom.Hour < 7f))
        {
            UIReferenceManager.Instance.ShowButton(Constants.NightVision);
        }
        else
        {
            if (UIReferenceManager.Instance.GetButtonReferance(Constants.NightVision))
            {
                UIReferenceManager.Instance.HideButton(Constants.NightVision);
                EffectReferance.Instance.SwitchOffNightVision();
            }
        }

    }

    private void SetSystem()
    {
        XpFill.fillAmount = CurrentLevelXP / MaxLevelXP;
        XpText.text = "XP : " + CurrentLevelXP + "/" + MaxLevelXP;

    }
    public void setXp(float _CurrentValue, float _MaxValue)
    {
        CurrentLevelXP = _CurrentValue;
        MaxLevelXP = _MaxValue;
        SetSystem();

        UserPrefs.saveXp();
    }

    public void Start_Xp() {
        MaxLevelXP = Constants.XpRequiredToCompleteLevel[UserPrefs.CurrentLevel];
        setXp(UserPrefs.CurrentLevelXP , MaxLevelXP);
        CurrentLevelXP = UserPrefs.CurrentLevelXP;
    }

    public void IncreaseInXp(float Value)
    {
        // The total is never reset on a level-up, so it stays cumulative against the next
        // threshold.
        CurrentLevelXP += Value;
        UserPrefs.CurrentLevelXP = CurrentLevelXP;

        // A gain can pass several thresholds: a level and two gems for each, up to the table's last level
        int LastLevel = Constants.XpRequiredToCompleteLevel.Length - 1;
        if (CurrentLevelXP >= MaxLevelXP && UserPrefs.CurrentLevel < LastLevel)
        {
            // Example: at index 0 with 240 XP, gaining 300 gives 540. That passes 250 (index 1)
            // and 500 (index 2) but not 1000, so the player gains two levels and four gems. The
            // outer check guarantees at least one pass.
            do
            {
                UserPrefs.CurrentLevel++;
                UserPrefs.Gems += 2;
            } while (UserPrefs.CurrentLevel < LastLevel && CurrentLevelXP >= Constants.XpRequiredToCompleteLevel[UserPrefs.CurrentLevel]);

            // Runs once per call, however many levels were gained.
            StartCoroutine(ShowLevelUpPopUp());

            if (GameObject.FindWithTag("Player"))
            {
                Instantiate(Resources.Load(Constants.LevelUpEffect), GameObject.FindWithTag("Player").transform.position, Quaternion.identity);
            }

            GameManager.Instance.SetCurrentPlayerSetUp();
            SoundManager.Instance.playGameEffectSound("LevelUp");
            GameObject.Find("Level").GetComponentInChildren<Text>().text = "Lvl : " + (UserPrefs.CurrentLevel + 1).ToString();

            if (!UserPrefs.hasRated)
            {
                StartCoroutine(ShowRateUspopup());
            }

            // The cub grows at level index 6, shown to the player as Lvl 7.
            if (UserPrefs.CurrentLevel >= 6 && UserPrefs.hasCub && !UserPrefs.isGrownCubUp)
            {
                ActiveCubAsPartner();
            }

            // Reloads MaxLevelXP for the new level before the final setXp; without it the bar
            // would use the old threshold.
            Start_Xp();
            UserPrefs.Save();
        }
        else
        {
            GameObject Points = (GameObject)Instantiate(Resources.Load(Constants.GetPoints), Vector3.zero, Quaternion.identity);
            // Int Random.Range excludes its upper bound, so the x offset falls from -150 to 149.
            Points.GetComponentInChildren<Text>().rectTransform.localPosition = new Vector3(Random.Range(-150, 150), 0, 0);
            Points.GetComponentInChildren<Text>().text = "Xp +" + Value.ToString();
            Destroy(Points, 1f);
        }
        setXp(CurrentLevelXP, MaxLevelXP);
    }

    IEnumerator ShowLevelUpPopUp() {
        // Polls once a second until no PopUp-tagged object exists, so the level-up panel never
        // stacks on another popup.
        while (GameObject.FindWithTag("PopUp"))
        {
            yield return new WaitForSeconds(1);
        }

        // The event name ends with the 0-based level index, such as "GamePlay:LevelUp2".
        SingletonForScripts<GAManager>.Instance.LogDesignEvent("GamePlay:LevelUp"+UserPrefs.CurrentLevel);

        Instantiate(Resources.Load(Constants.LevelUp), Vector3.zero, Quaternion.identity);
    }

    IEnumerator ShowRateUspopup()
    {

        yield return new WaitForSeconds(2);

        while (GameObject.FindWithTag("PopUp"))
        {
            yield return new WaitForSeconds(1);
        }
        Instantiate(Resources.Load(Constants.EnjoyingPopup));
    }

    public void GivePoints() {
        IncreaseInXp(1000);
    }

    public void ActiveLioness() {
        // Spawns 15 units along +x and −z from the player, so a Player-tagged object must exist.
        Instantiate(Resources.Load(Constants.LionessPartner), GameObject.FindWithTag("Player").transform.position + new Vector3(15f, 0f, -15f), Quaternion.identity);
    }

    public void ActiveCubAsPartner()
    {
         // Clearing hasCub and setting isGrownCubUp before the spawn means the level check cannot
         // convert the cub again. The save then stores those flags.
         UserPrefs.hasCub = false;
         UserPrefs.isGrownCubUp = true;
         GameObject Go = (GameObject)Instantiate(Resources.Load(Constants.LionPartner), GameObject.FindWithTag("Player").transform.position + new Vector3(15f, 0f, -15f), Quaternion.identity);
         Go.GetComponent<Controller>().Name = Constants.Lion_Names[UnityEngine.Random.Range(0, Constants.Lion_Names.Length)];
         Go.name = Go.GetComponent<Controller>().Name;
         UserPrefs.Save();
    }

    private void checkifGameQuit()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is handled in order: a popup not named Revive gets BackButton, otherwise the
            // loading UI's ExitMenu runs, and otherwise the quit dialog opens if no popup is up.
            // With a Revive popup and no loading UI, Escape does nothing.
            if (GameObject.FindWithTag("PopUp") && (!GameObject.FindWithTag("PopUp").name.Contains("Revive")))
            { GameObject.FindWithTag("PopUp").GetComponent<PopUp>().OnButtonPress("BackButton"); }
            else if (GameObject.FindWithTag("LoadingUi"))
            { GameObject.FindWithTag("LoadingUi").GetComponent<MainMenu>().ExitMenu(); }
            else if(!GameObject.FindWithTag("PopUp"))
            {
                Instantiate(Resources.Load(Constants.QuitUi));
                SoundManager.Instance.StopMusicAndSound();
            }
        }
    }
}
