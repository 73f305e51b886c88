/*
 * Runs a first-run tutorial that reveals HUD pieces one step at a time. Tutorial_Start hides every
 * object in OtherObjectActive and every step object, then calls ShowTutorial. ShowTutorial shows
 * the text and object for the current state and then advances the state. Once the state reaches 7,
 * it restores the other objects, turns this object and its panel off and saves the finished flag.
 * A separate menu tutorial object is shown or hidden from its own saved flag.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    public enum TutorialState
    {
        WELCOME,
        JOYSTICK,
        ATTACK,
        SPRINT,
        THIRST,
        HUNGER,
        HEALTH,
        DRINK,
        EAT,
        JUMPATTACK,
        DENSTATE,
        PEE,
        SLEEP,
        NIGHTVISION,
        POWERATTACK,
        ELECTRICATTACK,
        JOINCLAN,
        MENU,
        MAP,
        Roar,
        Mate,
        Den,
        Den2
    }

    /// <summary>
    /// Next step to show. ShowTutorial uses its ordinal to pick both the Constants.TutorialString
    /// entry and the setObjectActive element, so both are read in enum order.
    /// </summary>
    public TutorialState Tutorial;
    public GameObject[] setObjectActive;
    public GameObject[] OtherObjectActive;
    public GameObject MenuTutorial;
    public TextMeshProUGUI TutorialPanelText;
    public Image TutorialPanel;

    #region Tutorial

    public void Tutorial_Start()
    {
        ShowMenuTutorial();
        if (!UserPrefs.IsTutorialFinished)
        {
            Tutorial = TutorialState.WELCOME;
            foreach (var other in OtherObjectActive)
            {
                other.SetActive(false);
            }

            foreach (var step in setObjectActive)
            {
                // The "TopStats" object stays active but is made invisible with alpha 0, while
                // other steps are deactivated. In both cases the Animator is disabled until
                // ShowTutorial turns it on for that step.
                if (step.name.Contains("TopStats"))
                    step.GetComponent<CanvasGroup>().alpha = 0;
                else
                    step.SetActive(false);
                step.GetComponent<Animator>().enabled = false;
            }

            ShowTutorial();
        }
        else
        {
            gameObject.SetActive(false);
            TutorialPanel.enabled = false;
        }
    }

    public TutorialState NextState(TutorialState CurrentTutorial)
    {
        // Uses enum arithmetic: WELCOME (0) + 1 gives JOYSTICK (1).
        return CurrentTutorial + 1;
    }

    public void ShowTutorial()
    {
        SingletonForScripts<GAManager>.Instance.LogDesignEvent("Tutorial:Step " + (int) Tutorial);
        DisplayText(Constants.TutorialString[(int)Tutorial]);
        setObjectActive[(int) Tutorial].GetComponent<Animator>().enabled = true;
        setObjectActive[(int) Tutorial].SetActive(true);
        // The state is advanced before the end check, so the test sees the step that would come
        // next.
        Tutorial = NextState(Tutorial);

        // Showing HEALTH (6) moves Tutorial to DRINK (7), which ends the run. The tutorial
        // therefore shows indices 0 to 6, and later enum values are never shown by this path.
        if ((int) Tutorial >= 7)
        {
            foreach (var other in OtherObjectActive)
            {
                other.SetActive(true);
            }
            gameObject.SetActive(false);
            TutorialPanel.enabled = false;
            UserPrefs.IsTutorialFinished = true;
            UserPrefs.Save();
        }
    }

    public void DisplayMate()
    {
        // Writes a fixed message into the same panel that DisplayText uses.
        TutorialPanel.enabled = true;
        TutorialPanelText.text = "You Can't mate Unless you reach level 4";
    }

    public void DisplayText(string txt)
    {
        TutorialPanel.enabled = true;
        TutorialPanelText.text = txt;
    }
    #endregion

    #region Menu

    public void ShowMenuTutorial()
    {
        if (!UserPrefs.isMenuTutorialFinished)
        {
            MenuTutorial.SetActive(true);
        }
        else
        {
            MenuTutorial.SetActive(false);
        }
    }

    public void MenuTutorialIsSeen()
    {
        // The flag is saved before the refresh, so ShowMenuTutorial reads the new value and hides
        // MenuTutorial.
        UserPrefs.isMenuTutorialFinished = true;
        UserPrefs.Save();
        ShowMenuTutorial();
    }
    #endregion


}
