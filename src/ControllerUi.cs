/*
 * Relays on-screen button presses to the Controller on whichever object carries the "Player" tag.
 * That object is looked up again on each press, so a change of leader is picked up. A lock button
 * instead opens a buy popup through a coroutine, and a flag makes repeated taps start only one.
 */
using UnityEngine;
using System.Collections;

public class ControllerUi : MonoBehaviour {
    public GameObject ActivePlayerGameObject;

    bool isClicked = false;
    private void Start()
    {
        ActivePlayerGameObject = GameObject.FindWithTag("Player");
    }
    public void setActivePlayer()
    {
        ActivePlayerGameObject = GameObject.FindWithTag("Player");
    }
    /// <summary>
    /// The source string is passed unchanged to Controller.UIButtonPress; when no object is tagged
    /// "Player" the press is dropped.
    /// </summary>
    public void onButtonPress(string source)
    {
        setActivePlayer();
        if (ActivePlayerGameObject != null)
        {
            ActivePlayerGameObject.GetComponent<Controller>().UIButtonPress(source);
        }
        else
        {
            setActivePlayer();
        }
    }

    public void AttackButton()
    {
        setActivePlayer();
        if (ActivePlayerGameObject != null)
        {
            ActivePlayerGameObject.GetComponent<Controller>().AttackButtonPress();
        }
        else
        {
            setActivePlayer();
        }
    }

    public void OnLockButtonPress(string ID)
    {
        if (!isClicked)
        {
            isClicked = true;
            StartCoroutine(ShowBuypopup(ID));
        }
    }
    public void StoreObject()
    {

    }
    IEnumerator ShowBuypopup(string ID)
    {
        // Polls once per second until no object tagged "PopUp" remains, so the buy popup never
        // opens over another one; isClicked stays true meanwhile, so further lock presses are
        // ignored.
        while (GameObject.FindWithTag("PopUp")) { Debug.Log("there is popup"); yield return new WaitForSeconds(1f); }
        GameObject buyPopUp = (GameObject)Instantiate(Resources.Load("UI/Buy"));
        if(ID.Contains("Power")) buyPopUp.GetComponent<PopUp>().BuyPowerAttack = true;
        if (ID.Contains("Electric")) buyPopUp.GetComponent<PopUp>().BuyElectricAttack = true;
        isClicked = false;
    }
}
