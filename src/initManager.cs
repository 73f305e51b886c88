/*
 * Sets up the menu scene. Awake loads the sound and game manager prefabs from Resources only when
 * no object with their tag is found, then starts a timed wolf animation. Escape quits the
 * application, and two methods switch between the main menu and the daily reward panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class initManager : MonoBehaviour
{
    public GameObject MainMenu;
    public GameObject DailyReward;
    public Animator MenuWolf;

	// Use this for initialization
	void Awake ()
	{
        if(!(GameObject.FindWithTag("SoundManager")))
        {
            Instantiate(Resources.Load("Level/SoundManager"));
        }

        if (!(GameObject.FindWithTag("Manager")))
        {
            Instantiate(Resources.Load("Level/GameManager"));
        }
        StartCoroutine(PlayWolfAnimations());
    }
	
	// Update is called once per frame
	void Update ()
	{
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }

    public void ShowMainMenu()
    {
        MainMenu.SetActive(true);
        DailyReward.SetActive(false);
    }

    public void ShowReward()
    {
        MainMenu.SetActive(false);
        DailyReward.SetActive(true);
    }

    IEnumerator PlayWolfAnimations()
    {
        // With no Animator assigned, the coroutine ends after one frame.
        if (!MenuWolf)
        {
            yield return null;
            yield break;
        }

        // Plays the triggers Roar, Rest, Eat and Rest, ten seconds apart, only once.
        MenuWolf.SetTrigger("Roar");
        yield return new WaitForSeconds(10);
        MenuWolf.SetTrigger("Rest");
        yield return new WaitForSeconds(10);
        MenuWolf.SetTrigger("Eat");
        yield return new WaitForSeconds(10);
        MenuWolf.SetTrigger("Rest");
    }
}
