using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the speed stamina, hunger and thirst of one animal, drains hunger and thirst over time and
/// pushes the values to its HUD panel.
/// </summary>
public class PlayerStatsSystem : MonoBehaviour
{

    public float CurrentSpeedStamina;
    public float MaxSpeedStamina;
    public float CurrentHunger;
    public float MaxHunger;
    public float CurrentThirst;
    public float MaxThirst;

    public bool isActivePlayer;
    public bool isCub;
    public PlayerHealthSystem PlayerStatsHandler;
    PlayerSelectionSystem PlayerSelectionSystemObj;

    GameObject PlayerHud;

    float ThirstStartTime;
    float Thirstdelay;
    float ThirstcurrentTime;
    float ThirstDescreaseby = 0.01f;

    float HungerStartTime;
    float Hungerdelay;
    float HungercurrentTime;
    float HungerDescreaseby = 0.01f;

    public void Awake()
    {
        // Cubs get a HUD entry but no saved values, no drain and no lookup of the top stats bar.
        if (isCub)
        {
            InstanciatePlayerHud();
            return;
        }
        // Enemies skip the HUD and the drain, but still look up the top stats bar below.
        if (!GetComponent<Controller>().IsEnemy)
        {
            InstanciatePlayerHud();
            if (!isCub)
            {
                // The maxima must be set before the drain starts, because the drain rate depends
                // on MaxSpeedStamina and MaxThirst.
                getSavedValues(); //we get the current conditon of our hero from the platerpref and do the appropiate condition setting.
                Start_Thirst(); //we get our thirst descrease level from the table of our prefab and its descrease level with time
                Start_Hunger();//we get our hunger descrease level from the table of our prefab and its descrease level with time
            }
        }
        PlayerSelectionSystemObj = GameObject.Find("TopStats").GetComponent<PlayerSelectionSystem>();

    }
    void FixedUpdate()
    {
        // Enemies have no HUD card and no drain timers, so they skip the drain as in Awake.
        if (isCub == false && !GetComponent<Controller>().IsEnemy)
        {
            Update_descreaseThirst();// we descrease the Thirst level with the time.
            Update_descreaseHunger();// we descrease the Hunger level with the time.

            // CheckDeath runs only until IsDeath is set, so the death animation and the revive
            // popup fire once.
            if (!GetComponent<Controller>().IsDeath) CheckDeath();
            setCurrentStatusForStats(CurrentSpeedStamina, CurrentHunger, CurrentThirst); //Displays in real time Hunger Level , Thirst Level and Speed Level using a horizontal bar.
        }

    }

    /// <summary>
    /// The warning flashes are only shown for the object tagged "Player"; death by hunger applies
    /// to any tag.
    /// </summary>
    void CheckDeath()
    {
        // Below 0.5 the HUD bar's Animator is switched on to flash it; above 0.5 the alpha is
        // reset to 1 so the bar does not stay half faded.
        if ((this.CurrentHunger <= 0.5f) && ((this.gameObject.tag == "Player")))
        {

            PlayerSelectionSystemObj.Hunger.transform.parent.GetComponent<Animator>().enabled = true;
        }
        else if (this.gameObject.tag == "Player")
        {
            PlayerSelectionSystemObj.Hunger.transform.parent.GetComponent<Animator>().enabled = false;
            PlayerSelectionSystemObj.Hunger.transform.parent.GetComponent<CanvasGroup>().alpha = 1f;
        }

        if ((this.CurrentThirst <= 0.5f) && ((this.gameObject.tag == "Player")))
        {

            PlayerSelectionSystemObj.Thirst.transform.parent.GetComponent<Animator>().enabled = true;
        }

        else if (this.gameObject.tag == "Player")
        {
            PlayerSelectionSystemObj.Thirst.transform.parent.GetComponent<Animator>().enabled = false;
            PlayerSelectionSystemObj.Thirst.transform.parent.GetComponent<CanvasGroup>().alpha = 1f;
        }

        if ((this.CurrentSpeedStamina <= 0.5) && ((this.gameObject.tag == "Player")))
        {

            PlayerSelectionSystemObj.Speed.transform.parent.GetComponent<Animator>().enabled = true;
        }

        else if (this.gameObject.tag == "Player")
        {
            PlayerSelectionSystemObj.Speed.transform.parent.GetComponent<Animator>().enabled = false;
            PlayerSelectionSystemObj.Speed.transform.parent.GetComponent<CanvasGroup>().alpha = 1f;
        }

        // Thirst and stamina reaching zero never kill; only hunger does.
        if (this.CurrentHunger <= 0f)
        {
            Controller cont = GetComponent<Controller>();
            cont.IsDeath = true;
            cont.PlayAnimation("Death");
            PlayerStatsHandler.setHealth(0, cont.Health);
            // A dead partner loses its tag, so it no longer counts in the partner check below.
            if (gameObject.tag == "PlayerPartner")
            {
                GetComponent<NavMeshAgent>().enabled = false;
                GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
                gameObject.tag = "Untagged";
            }
            // A starved leader opens the revive popup when no partner is left alive, and otherwise
            // hands the lead to a partner, as one killed in a fight does (Controller.gethit).
            if (gameObject.tag == "Player")
            {
                if (GameObject.FindGameObjectsWithTag("PlayerPartner").Length < 1) Instantiate(Resources.Load("UI/Revive"));
                else { gameObject.tag = "Untagged"; cont.setOtherLeader(); }
            }
        }
    }

    //this method retrives the current satus of player like hunger level , thirst level and speed level
    public void getSavedValues()
    {
        // Vitality starts at 4, so at vitality 4 every maximum equals PlayerStart_Vitality, and
        // each extra point adds 1.
        MaxSpeedStamina = Constants.PlayerStart_Vitality + (UserPrefs.vitality - 4);
        MaxHunger = Constants.PlayerStart_Vitality + (UserPrefs.vitality - 4);
        MaxThirst = Constants.PlayerStart_Vitality + (UserPrefs.vitality - 4);

        if (UserPrefs.FirstTimeGameRun == false)
        {
            setCurrentStatusForStats(MaxSpeedStamina, MaxHunger, MaxThirst);
        }
        else
        {
            // On a loaded game hunger and thirst start at two thirds of the maximum; for example,
            // a maximum of 12 gives 8.
            setCurrentStatusForStats(MaxSpeedStamina, (MaxHunger * 2) / 3, (MaxThirst * 2) / 3); //we set the values in respect to Constants
        }

    }


    // we set our current Status to the Stats to show in the HUD
    public void setCurrentStatusForStats(float Speed_Value, float Hunger_Value, float Thirst_Value)
    {
        CurrentSpeedStamina = Speed_Value;
        CurrentHunger = Hunger_Value;
        CurrentThirst = Thirst_Value;

        PlayerStatsHandler.setSpeed(CurrentSpeedStamina, MaxSpeedStamina);
        PlayerStatsHandler.setHunger(CurrentHunger, MaxHunger);
        PlayerStatsHandler.setThirst(CurrentThirst, MaxThirst);
    }

    public float getCurrentStamina()
    {
        return CurrentSpeedStamina;
    }

    public float getCurrentThirst()
    {
        return CurrentThirst;
    }

    public float getCurrentHunger()
    {
        return CurrentHunger;
    }

    public void DescreaseInSpeedStamina(float Value)

    {
        // Once stamina is at or below zero it is clamped to 0; the step that crosses zero can
        // leave it negative for one call.
        if (CurrentSpeedStamina > 0)
        {
            if (Value > 0)
            {

                CurrentSpeedStamina = CurrentSpeedStamina - Value;
            }
            else
            {
                CurrentSpeedStamina = CurrentSpeedStamina;
            }
        }
        else if (CurrentSpeedStamina <= 0f)
        {
            CurrentSpeedStamina = 0f;
        }
    }

    public void IncreaseInSpeedStamina(float Value)
    {
        if (CurrentSpeedStamina < MaxSpeedStamina)
        {
            CurrentSpeedStamina = CurrentSpeedStamina + Value;
        }
        if (CurrentSpeedStamina >= MaxSpeedStamina)
        {
            CurrentSpeedStamina = MaxSpeedStamina;
        }

    }

    /// <summary>
    /// Hunger and thirst are not clamped, so one step can take them slightly below zero.
    /// </summary>
    public void DescreaseInHunger(float Value)
    {
        if (CurrentHunger > 0)
        {
            CurrentHunger = CurrentHunger - Value;
        }
    }

    public void IncreaseInHunger(float Value)
    {
        // Values past MaxHunger are capped; if hunger is already at the maximum, the call changes
        // nothing.
        if (CurrentHunger < MaxHunger)
        {
            CurrentHunger = CurrentHunger + Value;
            if (CurrentHunger >= MaxHunger)
            {
                CurrentHunger = MaxHunger;
            }
        }
    }

    public void DescreaseInThirst(float Value)
    {
        if (CurrentThirst > 0f)
        {
            CurrentThirst = CurrentThirst - Value;
        }
    }

    public void IncreaseInThirst(float Value)
    {
        if (CurrentThirst < MaxThirst)
        {
            CurrentThirst = CurrentThirst + Value;
            if (CurrentThirst >= MaxThirst)
            {
                CurrentThirst = MaxThirst;
            }
        }

    }

    //this controls the time of descrease of the level of thirst.
    public void Start_Thirst()
    {

        // The delay in seconds between thirst steps comes from a per-level table, so CurrentLevel
        // must be a valid index into it.
        Thirstdelay = Constants.ThirstDescreaseLevel[UserPrefs.CurrentLevel];
        ThirstStartTime = Time.time;

    }


    public void Update_descreaseThirst()
    {
        ThirstcurrentTime = Time.time - ThirstStartTime;
        DescreaseInThirst(ThirstTimeRecord());

    }

    /// <summary>
    /// Returns one drain step each time the delay passes and 0 on every other frame; the step is
    /// doubled while stamina is below half its maximum.
    /// </summary>
    public float ThirstTimeRecord()
    {
        if (ThirstcurrentTime > Thirstdelay)
        {
            ThirstcurrentTime = 0;
            ThirstStartTime = Time.time;

            if (getCurrentStamina() < (MaxSpeedStamina / 2))
            {
                return ThirstDescreaseby * 2;
            }
            else
            {
                return ThirstDescreaseby;
            }

        }
        else
        {
            return 0;
        }
    }
    //end of thirst
    //---------------------
    //this controls the time of descrease of the level of hunger.
    public void Start_Hunger()
    {

        Hungerdelay = Constants.HungerDescreaseLevel[UserPrefs.CurrentLevel];
        HungerStartTime = Time.time;

    }


    public void Update_descreaseHunger()
    {
        HungercurrentTime = Time.time - HungerStartTime;
        DescreaseInHunger(HungerTimeRecord());

    }

    /// <summary>
    /// Hunger drains twice as fast while thirst is below half, so thirst feeds into hunger as
    /// stamina feeds into thirst.
    /// </summary>
    public float HungerTimeRecord()
    {
        if (HungercurrentTime > Hungerdelay)
        {
            HungercurrentTime = 0;
            HungerStartTime = Time.time;

            if (getCurrentThirst() < (MaxThirst / 2))
            {
                return HungerDescreaseby * 2;
            }
            else
            {
                return HungerDescreaseby;
            }

        }
        else
        {
            return 0;
        }
    }
    //end of hunger
    //--------------------

    //Hud related functionality
    public void setActivePlayerAtTop()
    {
        // Moves the active player's panel and its parent to the top of the HUD list; this needs
        // the HUD to have been instantiated first.
        if (gameObject.tag == "Player" && PlayerHud.transform.parent.childCount > 1)
        {
            PlayerHud.transform.parent.SetSiblingIndex(0);

            PlayerHud.transform.SetSiblingIndex(0);
        }
    }
    //Hud end here

    void InstanciatePlayerHud()
    {
        if (GameObject.FindWithTag("InGameHud").transform.FindChild("PlayerStatsArea"))
        {
            // The prefab instance replaces this empty object, which is left behind in the scene.
            PlayerHud = new GameObject();
            if (!isCub) PlayerHud = (GameObject)Instantiate(Resources.Load("UIPrefabs/Player1"));
            if (isCub) PlayerHud = (GameObject)Instantiate(Resources.Load("UIPrefabs/Cub"));
            PlayerHud.transform.SetParent(GameObject.FindWithTag("InGameHud").transform.FindChild("PlayerStatsArea").transform);
            PlayerHud.transform.localScale = new Vector3(1, 1, 1);
            if (!isCub)
            {
                PlayerStatsHandler = PlayerHud.GetComponent<PlayerHealthSystem>();
                PlayerStatsHandler.StatsOf = gameObject;
            }
        }
    }
}
